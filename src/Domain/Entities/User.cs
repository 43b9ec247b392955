/*
 * User account. Password holds the output of PasswordHash.Hash, and UserRepository.SignIn attaches
 * Profile together with the profile's access rows.
 */
namespace CORE.Domain.Entities
{
    public class User
    {
        public int IdUser { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public int IdCompany { get; set; }
        public int IdProfile { get; set; }
        public Profile Profile { get; set; }
    }
}
