/*
 * Returns the default report view, with no model or data.
 */
using System.Web.Mvc;

namespace CORE.BackOffice.UI.Controllers
{
    public class ReportController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
    }
}
