using CORE.BackOffice.UI.App_Start;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace CORE.BackOffice.UI.Tests
{
    /// <summary>
    /// Starts the application as Global.asax and the pre-start method do, and builds controllers through the
    /// dependency resolver, with a request, a session and the signed-in user where one is given.
    /// </summary>
    public static class Web
    {
        static Web()
        {
            // System.Web installs its own configuration system when it starts; outside a web server that one
            // finds no file, so the test's App.config is put back.
            var configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            object appConfig = configSystem.GetValue(null);
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null));
            configSystem.SetValue(null, appConfig);
            NinjectWebCommon.Start();
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            AutoMapperConfig.RegisterMappings();
        }

        public static T Controller<T>(string login = null, string action = "Index") where T : Controller
        {
            var http = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            http.User = new GenericPrincipal(new GenericIdentity(login ?? ""), new string[0]);
            HttpContext.Current = http;
            var context = new Context(http);
            var controller = (T)DependencyResolver.Current.GetService(typeof(T));
            var route = new RouteData();
            route.Values["controller"] = typeof(T).Name.Replace("Controller", "");
            route.Values["action"] = action;
            controller.ControllerContext = new ControllerContext(context, route, controller);
            controller.Url = new UrlHelper(new RequestContext(context, route), RouteTable.Routes);
            if (login != null)
            {
                context.Session["Usuario"] = DependencyResolver.Current.GetService<Application.Interfaces.IUserApplication>().SignIn(new Domain.Entities.User { Login = login });
            }
            return controller;
        }

        /// <summary>
        /// A property of a JSON result's anonymous object.
        /// </summary>
        public static object Json(ActionResult result, string name)
        {
            return new RouteValueDictionary(((JsonResult)result).Data)[name];
        }

        /// <summary>
        /// The outcome of a JSON answer, whichever of its shapes the controller uses.
        /// </summary>
        public static object Status(ActionResult result)
        {
            return Json(result, "status") ?? Json(result, "Result");
        }

        /// <summary>
        /// The rows of a list partial.
        /// </summary>
        public static List<TRow> Rows<TRow>(ActionResult result)
        {
            return (List<TRow>)((PartialViewResult)result).Model;
        }

        /// <summary>
        /// Runs the controller's own OnActionExecuting (licence check and access rights) for an action.
        /// </summary>
        public static ActionResult Filter(Controller controller, string action)
        {
            var descriptor = new ReflectedActionDescriptor(controller.GetType().GetMethod(action, new[] { typeof(int) }) ?? controller.GetType().GetMethods().First(m => m.Name == action), action, new ReflectedControllerDescriptor(controller.GetType()));
            var context = new ActionExecutingContext(controller.ControllerContext, descriptor, new Dictionary<string, object>());
            typeof(Controller).GetMethod("OnActionExecuting", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(controller, new object[] { context });
            return context.Result;
        }

        public static TService Get<TService>()
        {
            return DependencyResolver.Current.GetService<TService>();
        }

        public static string Unique()
        {
            return "T" + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        private class Context : HttpContextWrapper
        {
            private readonly SessionState session = new SessionState();

            public Context(HttpContext context) : base(context) { }

            public override HttpSessionStateBase Session { get { return session; } }
        }

        private class SessionState : HttpSessionStateBase
        {
            private readonly Dictionary<string, object> values = new Dictionary<string, object>();

            public override object this[string name]
            {
                get { object value; values.TryGetValue(name, out value); return value; }
                set { values[name] = value; }
            }

            public override void Abandon() { values.Clear(); }
        }
    }
}
