/*
 * Serves stored content pages by URL. Index queries PAGE records whose URL matches the page
 * argument and renders the first match's CONTENT through the Index view. When nothing matches, it
 * redirects to PageNotFound.
 */
using CORE.Application.Interfaces;
using System.Linq;
using System.Web.Mvc;

namespace CORE.BackOffice.UI.Controllers
{
    public class PageCustomController : BaseController
    {
        public PageCustomController 
        (IUserApplication userApplication, IProfileApplication ProfileApplication, IProfileXFormApplication ProfileXFormApplication, IFuncionarioApplication customerApplication, IFormApplication FormApplication, IConfigurationApplication configurationApplication, IPageApplication pageApplication, IMapApplication mapApplication, IProductApplication productApplication, IProductTypeApplication productTypeApplication, IComputerApplication computerApplication, IComputerXProductApplication computerXProductApplication, ICustomerXProductApplication customerXProduct) : base(userApplication, ProfileApplication, ProfileXFormApplication, customerApplication, FormApplication, configurationApplication, pageApplication, mapApplication, productApplication, productTypeApplication, computerApplication, computerXProductApplication, customerXProduct)
        {
        }

        public ActionResult Index(string page)
        {
            var listPage = _pageApplication.GetPage(new Domain.Entities.PAGE() { URL = page });
            // Count() runs the whole query; when several pages share the URL, only the first
            // returned is shown.
            if (listPage.Count() > 0)
            {             
                // The cast to object selects View(string, object), so the content becomes the
                // model; without it the View(string, string) overload would treat the content as a
                // master page name.
                return View("Index", (object)listPage.First().CONTENT);
            }
            
            
            // An empty page argument or unknown URL ends here with a redirect rather than an
            // error.
            return RedirectToAction("PageNotFound");
        }

        public ActionResult AccessDenied()
        {           
            return View();
        }

        public ActionResult PageNotFound() {
            return View();
        }
    }
}
