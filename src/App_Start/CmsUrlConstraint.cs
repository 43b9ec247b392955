using CORE.Application.Interfaces;
using CORE.Domain.Entities;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace CORE.BackOffice.UI.App_Start
{
    /// <summary>
    /// A route guarded by this constraint accepts an incoming request whose parameter is the URL of a
    /// stored page; it never generates URLs.
    /// </summary>
    public class CmsUrlConstraint : IRouteConstraint
    {
        public bool Match(HttpContextBase httpContext, Route route, string parameterName, RouteValueDictionary values, RouteDirection routeDirection)
        {
            string url = values[parameterName] as string;
            return routeDirection == RouteDirection.IncomingRequest && !string.IsNullOrEmpty(url)
                && DependencyResolver.Current.GetService<IPageApplication>().GetPage(new PAGE { URL = url }).Any();
        }
    }
}
