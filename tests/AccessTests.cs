/*
 * Drives BaseController's action filter through Web.Filter, using controllers built for a given
 * login, and reads the redirect URL and the ViewBag that the filter leaves behind. The results
 * show the filter's order. Rights are checked first, so a denied action goes to
 * ~/Home/AccessDenied. The ViewBag buttons are set before the licence check, which then sends
 * every allowed action to ~/Login/Index. Data comes from rows that the tests create through the
 * application services, under unique names.
 */
using CORE.Application.Interfaces;
using CORE.BackOffice.UI.Controllers;
using CORE.Domain.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Xunit;

namespace CORE.BackOffice.UI.Tests
{
    /// <summary>
    /// BaseController.OnActionExecuting: the licence check, the rights per profile and screen, the layout's data.
    /// </summary>
    public class AccessTests
    {
        private static string Redirect(ActionResult result)
        {
            // Any result that is not a RedirectResult fails the test with an InvalidCastException.
            return ((RedirectResult)result).Url;
        }

        /// <summary>
        /// A user whose profile may only search the Cargo screen.
        /// </summary>
        private static string SearchOnlyUser()
        {
            // Each call makes a new profile and user, so tests never share rights rows. The
            // profile's only row grants search on form 13 and nothing else.
            int profile = Web.Get<IProfileApplication>().Create(new Profile { Name = Web.Unique() });
            Web.Get<IProfileXFormApplication>().Create(new ProfileXForm { ID_PROFILE = profile, ID_FORM = 13, FlSearch = true });
            string login = Web.Unique();
            Web.Get<IUserApplication>().Create(new User { Login = login, Password = "x", Name = login, IdCompany = 1, IdProfile = profile });
            return login;
        }

        [Fact]
        public void TheLicenceCheckSendsEveryBackOfficePageToTheLogin()
        {
            Assert.Equal("~/Login/Index", Redirect(Web.Filter(Web.Controller<CargoController>("admin"), "Index")));
            Assert.Equal("~/Login/Index", Redirect(Web.Filter(Web.Controller<HomeController>("admin"), "Index")));
            Assert.Equal("~/Login/Index", Redirect(Web.Filter(Web.Controller<PageController>(), "Index")));
        }

        [Fact]
        public void RightsOfTheProfileSetTheButtonsAndDenyTheRest()
        {
            string login = SearchOnlyUser();
            var controller = Web.Controller<CargoController>(login);

            // This redirect is the licence check, reached after the search right let Index
            // through; the button flags were already set by then.
            Assert.Equal("~/Login/Index", Redirect(Web.Filter(controller, "Index")));
            // Search alone turns on export, and the Export action itself is allowed.
            Assert.True(controller.ViewBag.btnExport);
            Assert.False(controller.ViewBag.btnCreate);
            Assert.False(controller.ViewBag.btnEdit);
            Assert.False(controller.ViewBag.btnDelete);
            Assert.Equal("~/Login/Index", Redirect(Web.Filter(Web.Controller<CargoController>(login), "Export")));
            Assert.Equal("~/Home/AccessDenied", Redirect(Web.Filter(Web.Controller<CargoController>(login), "Delete")));
            Assert.Equal("~/Home/AccessDenied", Redirect(Web.Filter(Web.Controller<CargoController>(login), "Create")));
            // A missing rights row, here for Loja and for the map's IncludePage, means denial.
            Assert.Equal("~/Home/AccessDenied", Redirect(Web.Filter(Web.Controller<LojaController>(login), "Index")));
            Assert.Equal("~/Home/AccessDenied", Redirect(Web.Filter(Web.Controller<MapController>(login), "IncludePage")));
        }

        [Fact]
        public void FullRightsAllowExportAndIncludePage()
        {
            var map = Web.Controller<MapController>("admin");
            Assert.Equal("~/Login/Index", Redirect(Web.Filter(map, "IncludePage")));
            Assert.True(map.ViewBag.btnSubmit);
            var profile = Web.Controller<ProfileController>("admin");
            Assert.Equal("~/Login/Index", Redirect(Web.Filter(profile, "Export")));
            Assert.True(profile.ViewBag.btnExport);
            var home = Web.Controller<HomeController>("admin");
            // The result is not checked here; only the flag set on the way matters.
            Web.Filter(home, "Index");
            Assert.True(home.ViewBag.btnSubmit);
        }

        [Fact]
        public void TheLayoutGetsTheSystemNameColourAndTheProbationList()
        {
            var controller = Web.Controller<HomeController>("admin");
            string nome = Web.Unique();
            // Admitted 85 days ago, which falls inside the window that the next test pins down.
            Web.Get<IFuncionarioApplication>().Create(new Funcionario { Nome = nome, IdCompany = 1, DataAdmissao = DateTime.Today.AddDays(-85) });

            Web.Filter(controller, "Index");

            Assert.Equal("CORE Back Office", controller.ViewBag.name_system);
            Assert.Equal("#1f6fb2", controller.ViewBag.color_system);
            Assert.Contains(((List<Funcionario>)controller.ViewBag.ListaPrazoExperiencia), f => f.Nome == nome);
        }

        [Fact]
        public void TheProbationListHoldsTheCompanysEmployeesWhoseContractEndsSoon()
        {
            var funcionarios = Web.Get<IFuncionarioApplication>();
            // Max plus two gives a company with no employees yet, and company + 1 lies above every
            // existing id, so only the rows made here can match.
            int company = funcionarios.Get().Max(f => f.IdCompany) + 2;
            // Of these admissions, only those 42 and 85 days ago are expected; 60 days, 91 days
            // and today are not.
            foreach (var dias in new[] { 85, 42, 60, 91, 0 })
            {
                funcionarios.Create(new Funcionario { Nome = "Admitido há " + dias, IdCompany = company, DataAdmissao = DateTime.Today.AddDays(-dias) });
            }
            funcionarios.Create(new Funcionario { Nome = "Outra empresa", IdCompany = company + 1, DataAdmissao = DateTime.Today.AddDays(-85) });

            // Sorted by name, so the assertion does not depend on the service's order.
            var nomes = funcionarios.PrazoDeExperienciaProximoDoVencimento(company).Select(f => f.Nome).OrderBy(n => n);

            Assert.Equal(new[] { "Admitido há 42", "Admitido há 85" }, nomes);
        }

        [Fact]
        public void HomeAccessDeniedAndReportPagesRender()
        {
            var home = Web.Controller<HomeController>("admin");

            // Called directly, without the filter, so no redirect comes in between.
            Assert.IsType<ViewResult>(home.Index());
            Assert.IsType<ViewResult>(home.AccessDenied());
            Assert.IsType<ViewResult>(Web.Controller<ReportController>().Index());
        }
    }
}
