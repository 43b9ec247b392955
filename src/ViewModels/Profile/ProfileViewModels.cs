/*
 * Profile screen data: the edit model, with key, Name and user ids, and a filter on Name plus
 * TYPE_EXPORT.
 */
namespace CORE.BackOffice.UI.ViewModels.Profile
{
    public class ProfileViewModel
    {
        public int IdProfile { get; set; }
        public string Name { get; set; }
        public int CreateUser { get; set; }
        public int USER_MODIFIED { get; set; }
    }

    public class ProfileFilterViewModel
    {
        public string Name { get; set; }
        public string TYPE_EXPORT { get; set; }
    }
}
