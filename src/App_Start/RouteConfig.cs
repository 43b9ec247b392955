using System.Web.Mvc;
using System.Web.Routing;

namespace CORE.BackOffice.UI.App_Start
{
    public static class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            // Páginas do CMS: a URL inteira é a URL de uma página cadastrada.
            routes.MapRoute("CMS", "{*page}", new { controller = "PageCustom", action = "Index" }, new { page = new CmsUrlConstraint() });

            routes.MapRoute("Default", "{controller}/{action}/{id}", new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
