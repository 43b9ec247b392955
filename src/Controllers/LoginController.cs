/*
 * Handles sign-in, sign-out, password change and password reset. It derives from Controller rather
 * than BaseController and depends only on IUserApplication. Sign-in fetches the user by login,
 * checks the posted password against the stored hash with PasswordHash.Verify, and then Autenticar
 * issues the forms-auth cookie and stores the User in Session["Usuario"]. ChangePassword later
 * reads the current user from that session key, so it depends on a prior successful sign-in in the
 * same session. Sign-in answers with JSON, while the password pages re-render their view model
 * with Status and Message set.
 */
using CORE.Application.Interfaces;
using CORE.BackOffice.UI.Models;
using CORE.BackOffice.UI.ViewModels;
using CORE.BackOffice.UI.ViewModels.User;
using CORE.Domain.Entities;
using System;
using System.ServiceModel;
using System.Web.Mvc;
using System.Web.Security;
using Core.Security;

namespace CORE.BackOffice.UI.Controllers
{
    [AllowAnonymous]
    public class LoginController : Controller
    {
        private readonly IUserApplication _userApplication;

        public LoginController(IUserApplication userApplication)
        {
            _userApplication = userApplication;
        }

        public ActionResult Index()
        {
            // Only the first entry returned by Info.GetEnderecosFisicos is shown; an empty result
            // makes this index throw.
            var url = Info.GetEnderecosFisicos();
            ViewBag.Address = url[0];

            return View();
        }

        [HttpPost]
        [AllowAnonymous]
        public ActionResult Index(LoginViewModel login)
        {
            try
            {
                // Only the login is sent to SignIn; the password is checked here against the hash
                // carried on the returned user.
                var userReturn = this._userApplication.SignIn(new User { Login = login.UserName });

                if (userReturn != null)
                {
                    // An unknown login and a wrong password produce different warning messages. On
                    // success the client receives the Home URL to navigate to.
                    if (PasswordHash.Verify(login.Password, userReturn.Password))
                    {
                        this.Autenticar(userReturn);
                        return Json(new { status = "OK", urlReturn = Url.Action("Index", "Home")  }, JsonRequestBehavior.AllowGet);
                    }
                    else
                        return Json(new { status = "Warning", description = string.Empty, message = "Usuário ou senha inválido!" }, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    return Json(new { status = "Warning", description = string.Empty, message = "Usuário não encontrado!" }, JsonRequestBehavior.AllowGet);
                }
            }
            catch (Exception ex)
            {
                // The error reply uses DenyGet, unlike the other replies, which use AllowGet.
                return Json(new { status = "Error", description = ex.Message }, JsonRequestBehavior.DenyGet);
            }
        }

        [HttpGet]
        public ActionResult LogOff()
        {
            // The order matters: the auth cookie is cleared and the session, including "Usuario",
            // is abandoned before redirecting to the login page.
            FormsAuthentication.SignOut();
            Session.Abandon();
            FormsAuthentication.RedirectToLoginPage();
            return RedirectToAction("Index");
        }

        [HttpGet]
        [AllowAnonymous]
        public ActionResult ResetPassword()
        {
            return View(new ResetPasswordViewModel());
        }

        [HttpGet]
        public ActionResult ChangePassword()
        {
            return View(new ChangePasswordViewModel());
        }

        [HttpPost]
        public ActionResult ChangePassword(ChangePasswordViewModel changePasswordViewModel)
        {
            try
            {
                // The user comes from the session through an as-cast, so an expired or missing
                // session passes null to ChangePassword.
                this._userApplication.ChangePassword(Session["Usuario"] as User, changePasswordViewModel.Password, changePasswordViewModel.NewPassword, changePasswordViewModel.ConfirmPassword);
            }
            catch (FaultException ex)
            {
                changePasswordViewModel.Status = StatusReturn.Warning;
                changePasswordViewModel.Message = ex.Message;
                return View(changePasswordViewModel);
            }
            catch (Exception ex)
            {
                changePasswordViewModel.Status = StatusReturn.Error;
                changePasswordViewModel.Message = ex.Message;
                return View(changePasswordViewModel);
            }

            // Success is reported only when ChangePassword returned without throwing; both catch
            // blocks have already returned.
            changePasswordViewModel.Status = StatusReturn.Success;
            changePasswordViewModel.Message = "Senha alterada!";

            return View(changePasswordViewModel);
        }

        [HttpPost]
        public ActionResult ResetPassword(ResetPasswordViewModel pass)
        {
            try
            {
                this._userApplication.ResetPassword(pass.EMAIL);
            }
            catch (FaultException ex)
            {
                pass.Status = StatusReturn.Warning;
                pass.Message = ex.Message;
                return View(pass);
            }
            catch (Exception ex)
            {
                pass.Status = StatusReturn.Error;
                pass.Message = ex.Message;
                return View(pass);
            }

            pass.Status = StatusReturn.Success;
            pass.Message = "Enviada por e-mail!";

            // Success switches to a separate confirmation view, while failures re-render the form.
            return View("ResetPassword_Sucess", pass);
        }

        /// <summary>
        /// Issues a non-persistent cookie keyed on user.Name, not Login, and caches the full User
        /// in the session for later actions.
        /// </summary>
        private void Autenticar(User user) {
            var auth = new FormsAuth();
            auth.SetAuthCookie(user.Name, false);
            Session["Usuario"] = user;
        }
    }
}
