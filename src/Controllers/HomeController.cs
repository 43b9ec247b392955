/*
 * Serves the back-office landing page and the access-denied page. [Authorize] on the class makes
 * MVC's authorization filter refuse both actions to unauthenticated requests. The constructor only
 * passes its services to BaseController.
 */
using CORE.Application.Interfaces;
using System.Web.Mvc;

namespace CORE.BackOffice.UI.Controllers
{
    [Authorize]
    public class HomeController : BaseController
    {
        public HomeController
        (IUserApplication userApplication, IProfileApplication ProfileApplication, IProfileXFormApplication ProfileXFormApplication, IFuncionarioApplication customerApplication, IFormApplication FormApplication, IConfigurationApplication configurationApplication, IPageApplication pageApplication, IMapApplication mapApplication, IProductApplication productApplication, IProductTypeApplication productTypeApplication, IComputerApplication computerApplication, IComputerXProductApplication computerXProductApplication, ICustomerXProductApplication customerXProduct) : base(userApplication, ProfileApplication, ProfileXFormApplication, customerApplication, FormApplication, configurationApplication, pageApplication, mapApplication, productApplication, productTypeApplication, computerApplication, computerXProductApplication, customerXProduct)
        {
        }

        /// <summary>
        /// Renders the default view with no model; any data it shows must come from the view or the
        /// base controller.
        /// </summary>
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult AccessDenied()
        {
            return View();
        }
    }
}
