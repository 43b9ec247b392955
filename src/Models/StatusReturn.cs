/*
 * Result levels numbered 1 to 3, running from Success through Warning to Error.
 */
namespace CORE.BackOffice.UI.Models
{
    public enum StatusReturn
    {
        Success = 1,
        Warning,
        Error
    }
}
