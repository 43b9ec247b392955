/*
 * Registers the routes and then the AutoMapper maps once at application start, so the static
 * Mapper is ready before requests map objects; application end calls NinjectWebCommon.Stop.
 */
using CORE.BackOffice.UI.App_Start;
using System.Web;
using System.Web.Routing;

namespace CORE.BackOffice.UI
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            AutoMapperConfig.RegisterMappings();
        }

        protected void Application_End()
        {
            NinjectWebCommon.Stop();
        }
    }
}
