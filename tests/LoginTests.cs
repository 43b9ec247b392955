using CORE.BackOffice.UI.Controllers;
using CORE.BackOffice.UI.ViewModels;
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
        }

        [Fact]
        public void SignInWithAWrongPasswordOrAnUnknownUserIsAWarning()
        {
            var controller = Web.Controller<LoginController>();

            Assert.Equal("Usuário ou senha inválido!", Web.Json(controller.Index(new LoginViewModel { UserName = "admin", Password = "x" }), "message"));
            Assert.Equal("Usuário não encontrado!", Web.Json(controller.Index(new LoginViewModel { UserName = "ninguem", Password = "x" }), "message"));
        }
    }
}
