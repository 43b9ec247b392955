/*
 * Exercise the login controller against the stored users. Sign-in replies JSON with a status and
 * keeps the user in Session under Usuario, and log-off clears it. Reset-password stores a new
 * hashed password and drops a mail in the SMTP pickup folder, while change-password checks the
 * current password of the session user. Tests that change a password work on a user created with
 * Web.Unique, so the seeded admin, whose password is checked to stay admin, is left untouched.
 */
using CORE.Application.Interfaces;
using CORE.BackOffice.UI.Controllers;
using CORE.BackOffice.UI.Models;
using CORE.BackOffice.UI.ViewModels;
using CORE.BackOffice.UI.ViewModels.User;
using CORE.Domain.Entities;
using Core.Security;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Configuration;
using System.Web.Mvc;
using Xunit;

namespace CORE.BackOffice.UI.Tests
{
    public class LoginTests
    {
        [Fact]
        public void SignInWithTheSeededUserSucceedsAndKeepsTheUserInTheSession()
        {
            var controller = Web.Controller<LoginController>();

            var result = controller.Index(new LoginViewModel { UserName = "admin", Password = "admin" });

            Assert.Equal("OK", Web.Json(result, "status"));
            Assert.Equal("admin", ((Domain.Entities.User)controller.Session["Usuario"]).Login);
            // The session copy carries the stored password, which must not equal the plain text
            // typed in.
            Assert.NotEqual("admin", ((Domain.Entities.User)controller.Session["Usuario"]).Password);
        }

        [Fact]
        public void SignInWithAWrongPasswordOrAnUnknownUserIsAWarning()
        {
            var controller = Web.Controller<LoginController>();

            // A known login with a wrong password and an unknown login get different messages.
            Assert.Equal("Usuário ou senha inválido!", Web.Json(controller.Index(new LoginViewModel { UserName = "admin", Password = "x" }), "message"));
            Assert.Equal("Usuário não encontrado!", Web.Json(controller.Index(new LoginViewModel { UserName = "ninguem", Password = "x" }), "message"));
        }

        [Fact]
        public void TheLoginPageShowsThisMachinesAddressAndLogOffEndsTheSession()
        {
            var controller = Web.Controller<LoginController>("admin");

            Assert.IsType<ViewResult>(controller.Index());
            // The address shown is the first entry from Info.GetEnderecosFisicos, expected as 12
            // uppercase hexadecimal digits with no separators.
            Assert.Equal(Core.Security.Info.GetEnderecosFisicos()[0], controller.ViewBag.Address);
            Assert.Matches("^[0-9A-F]{12}$", (string)controller.ViewBag.Address);
            // LogOff redirects to the Index action and removes Usuario from the session.
            Assert.Equal("Index", ((RedirectToRouteResult)controller.LogOff()).RouteValues["action"]);
            Assert.Null(controller.Session["Usuario"]);
        }

        [Fact]
        public void ResetPasswordStoresANewPasswordAndMailsIt()
        {
            var users = Web.Get<IUserApplication>();
            string login = Web.Unique();
            // The user is stored with a hash of antiga, so later checks can tell whether that hash
            // was replaced.
            users.Create(new User { Login = login, Password = PasswordHash.Hash("antiga"), Name = login, Email = login + "@core.local", IdCompany = 1, IdProfile = 1 });
            // Mail goes to the pickup directory named in the smtp config section. CreateDirectory
            // returns the folder even when it already exists, and the file names listed before the
            // call let the new message be told apart from older ones.
            var smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            var folder = Directory.CreateDirectory(smtp.SpecifiedPickupDirectory.PickupDirectoryLocation);
            var before = folder.GetFiles().Select(f => f.Name).ToList();

            var result = (ViewResult)Web.Controller<LoginController>().ResetPassword(new ResetPasswordViewModel { EMAIL = login + "@core.local" });

            Assert.Equal("ResetPassword_Sucess", result.ViewName);
            Assert.Equal(StatusReturn.Success, ((ResetPasswordViewModel)result.Model).Status);
            string stored = users.SignIn(new User { Login = login }).Password;
            // The old password no longer verifies, so the stored hash was replaced.
            Assert.False(PasswordHash.Verify("antiga", stored));
            var mail = File.ReadAllText(Assert.Single(folder.GetFiles(), f => !before.Contains(f.Name)).FullName);
            Assert.Contains(login + "@core.local", mail);
            // The first blank line ends the mail headers; everything after it is read as one
            // base64 block of UTF-8 text, trimmed of its trailing line breaks.
            string body = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(mail.Substring(mail.IndexOf("\r\n\r\n") + 4).Trim()));
            // The new password is taken as the last space-separated word of the body: a body
            // ending in "is abcd1234" gives abcd1234, which must be 8 characters long.
            string password = body.Substring(body.LastIndexOf(' ') + 1);
            Assert.Equal(8, password.Length);
            // The stored value is a hash that verifies the mailed password, never the password
            // itself.
            Assert.NotEqual(password, stored);
            Assert.True(PasswordHash.Verify(password, stored));
        }

        [Fact]
        public void ResetPasswordOfAnUnknownEmailIsAWarningAndChangesNothing()
        {
            var result = (ViewResult)Web.Controller<LoginController>().ResetPassword(new ResetPasswordViewModel { EMAIL = "ninguem@core.local" });

            // An empty ViewName renders the action's default view rather than the success view,
            // and a request with no email gets the same warning.
            Assert.Equal("", result.ViewName);
            Assert.Equal(StatusReturn.Warning, ((ResetPasswordViewModel)result.Model).Status);
            Assert.Equal(StatusReturn.Warning, ((ResetPasswordViewModel)((ViewResult)Web.Controller<LoginController>().ResetPassword(new ResetPasswordViewModel())).Model).Status);
            // The admin password still verifies as admin, so nothing was reset.
            Assert.True(PasswordHash.Verify("admin", Web.Get<IUserApplication>().SignIn(new User { Login = "admin" }).Password));
        }

        [Fact]
        public void ChangePasswordStoresTheNewPasswordOfTheSignedInUserAndRefusesAWrongCurrentOne()
        {
            var users = Web.Get<IUserApplication>();
            string login = Web.Unique();
            users.Create(new User { Login = login, Password = PasswordHash.Hash("antiga"), Name = login, Email = login + "@core.local", IdCompany = 1, IdProfile = 1 });
            var controller = Web.Controller<LoginController>(login);

            Assert.IsType<ChangePasswordViewModel>(((ViewResult)controller.ChangePassword()).Model);
            // The current password antiga matches, so the change succeeds and the new password is
            // stored as a hash.
            var done = (ChangePasswordViewModel)((ViewResult)controller.ChangePassword(new ChangePasswordViewModel { Password = "antiga", NewPassword = "nova", ConfirmPassword = "nova" })).Model;
            Assert.Equal(StatusReturn.Success, done.Status);
            Assert.NotEqual("nova", users.SignIn(new User { Login = login }).Password);
            // A fresh controller with no session user proves the new password signs in.
            Assert.Equal("OK", Web.Json(Web.Controller<LoginController>().Index(new LoginViewModel { UserName = login, Password = "nova" }), "status"));
            // Reusing antiga as the current password now fails because it was replaced, and the
            // stored hash still verifies nova.
            var refused = (ChangePasswordViewModel)((ViewResult)controller.ChangePassword(new ChangePasswordViewModel { Password = "antiga", NewPassword = "outra", ConfirmPassword = "outra" })).Model;
            Assert.Equal(StatusReturn.Warning, refused.Status);
            Assert.True(PasswordHash.Verify("nova", users.SignIn(new User { Login = login }).Password));
        }

        [Fact]
        public void ChangePasswordRefusesANewPasswordThatDiffersFromItsConfirmationOrNoSignedInUser()
        {
            var controller = Web.Controller<LoginController>("admin");

            Assert.Equal("A nova senha e a confirmação não conferem!", ((ChangePasswordViewModel)((ViewResult)controller.ChangePassword(new ChangePasswordViewModel { Password = "admin", NewPassword = "nova", ConfirmPassword = "outra" })).Model).Message);
            // A controller built without a login has no session user, so the change is refused
            // with the not-authenticated message. In both refusals admin's password stays
            // unchanged.
            Assert.Equal("Usuário não autenticado!", ((ChangePasswordViewModel)((ViewResult)Web.Controller<LoginController>().ChangePassword(new ChangePasswordViewModel { Password = "admin", NewPassword = "nova", ConfirmPassword = "nova" })).Model).Message);
            Assert.True(PasswordHash.Verify("admin", Web.Get<IUserApplication>().SignIn(new User { Login = "admin" }).Password));
        }
    }
}
