/*
 * Forms to reset and to change a password. Besides the input fields, each carries a StatusReturn
 * and a Message for the outcome.
 */
using CORE.BackOffice.UI.Models;

namespace CORE.BackOffice.UI.ViewModels.User
{
    public class ResetPasswordViewModel
    {
        public string EMAIL { get; set; }
        public StatusReturn Status { get; set; }
        public string Message { get; set; }
    }

    public class ChangePasswordViewModel
    {
        public string Password { get; set; }
        public string NewPassword { get; set; }
        public string ConfirmPassword { get; set; }
        public StatusReturn Status { get; set; }
        public string Message { get; set; }
    }
}
