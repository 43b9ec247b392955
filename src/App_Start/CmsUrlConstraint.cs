using System.Text.RegularExpressions;
using System.Web;
using System.Web.Routing;

namespace CORE.BackOffice.UI.App_Start
{
    /// <summary>
    /// A route guarded by this constraint is rejected for every request and for URL generation.
    /// </summary>
    public class CmsUrlConstraint : IRouteConstraint
    {
        public bool Match(HttpContextBase httpContext, Route route, string parameterName, RouteValueDictionary values, RouteDirection routeDirection)
        {
            // Returning false unconditionally means no URL, parameter or direction can ever
            // satisfy the route.
            return false;
        }
    }
}
