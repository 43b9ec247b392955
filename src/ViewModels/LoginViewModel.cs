/*
 * Holds the user name and password entered to sign in.
 */
namespace CORE.BackOffice.UI.ViewModels
{
    public class LoginViewModel
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
