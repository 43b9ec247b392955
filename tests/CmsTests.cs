/*
 * Exercises the CMS: pages are made and edited through PageController, shown by
 * PageCustomController, matched by the route with CmsUrlConstraint, and attached to site-map nodes
 * through MapController. CreatePage is the shared setup, and it fails the test unless the
 * controller reports Success. Route feeds a path to the real route table through a minimal fake
 * HTTP context.
 */
using CORE.Application.Interfaces;
using CORE.BackOffice.UI.App_Start;
using CORE.BackOffice.UI.Controllers;
using CORE.BackOffice.UI.ViewModels.Map;
using CORE.BackOffice.UI.ViewModels.Page;
using CORE.Domain.Entities;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Xunit;

namespace CORE.BackOffice.UI.Tests
{
    /// <summary>
    /// CMS pages, the route that shows a page by its URL, and the site map.
    /// </summary>
    public class CmsTests
    {
        private static string CreatePage(string url, string content)
        {
            // Menu name and URL are the same unique text, so a lookup by either finds only this
            // page.
            Assert.Equal("Success", Web.Status(Web.Controller<PageController>().Create(new PageViewModel { NAME_MENU = url, URL = url, CONTENT = content })));
            return url;
        }

        private static RouteData Route(string path)
        {
            return RouteTable.Routes.GetRouteData(new Context { Sent = new Request { Path = "~" + path } });
        }

        private class Context : HttpContextBase
        {
            public HttpRequestBase Sent { get; set; }
            public override HttpRequestBase Request { get { return Sent; } }
        }

        private class Request : HttpRequestBase
        {
            public string Path { get; set; }
            /// <summary>
            /// Route matching builds the path from this value, after its leading ~/, plus PathInfo.
            /// </summary>
            public override string AppRelativeCurrentExecutionFilePath { get { return Path; } }
            public override string PathInfo { get { return ""; } }
        }

        [Fact]
        public void PagesAreCreatedFilteredAndEdited()
        {
            var controller = Web.Controller<PageController>();
            string url = CreatePage(Web.Unique(), "<p>um</p>");

            var row = Assert.Single(Web.Rows<PageViewModel>(controller.Index(new PageFilterViewModel { URL = url })));
            Assert.Equal("Success", Web.Status(controller.Edit(new PageViewModel { ID_PAGE = row.ID_PAGE, NAME_MENU = "Menu", URL = url, CONTENT = "<p>dois</p>" })));
            Assert.Equal("<p>dois</p>", ((PageViewModel)((ViewResult)controller.Edit(row.ID_PAGE)).Model).CONTENT);
            // A part of the URL finds nothing, so the URL filter matches whole values rather than
            // text inside them, and the not-found partial comes back instead of a list.
            Assert.Equal("~/Views/Shared/_MessageRegisterNotFound.cshtml", ((PartialViewResult)controller.Index(new PageFilterViewModel { URL = url.Substring(1) })).ViewName);
        }

        [Fact]
        public void HtmlContentReachesThePagePostsButNoOtherScreens()
        {
            var config = System.Xml.Linq.XDocument.Load(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "../../../../src/Web.config"));
            // Reads src/Web.config from the test output folder and requires requestValidationMode
            // 2.0.
            Assert.Equal("2.0", (string)config.Descendants("httpRuntime").Single().Attribute("requestValidationMode"));
            foreach (var action in new[] { "Create", "Edit" })
            {
                var method = typeof(PageController).GetMethod(action, new[] { typeof(PageViewModel) });
                // Only the Page posts turn request validation off; the Cargo posts, checked here
                // as one of the other screens, carry no ValidateInput at all.
                Assert.False(method.GetCustomAttributes(typeof(ValidateInputAttribute), true).Cast<ValidateInputAttribute>().Single().EnableValidation);
                Assert.Empty(typeof(CargoController).GetMethod(action, new[] { typeof(ViewModels.Cargo.CargoViewModel) }).GetCustomAttributes(typeof(ValidateInputAttribute), true));
            }
        }

        [Fact]
        public void APageIsShownByItsUrlWithItsContentAsTheModel()
        {
            var controller = Web.Controller<PageCustomController>();
            string url = CreatePage(Web.Unique(), "<p>conteúdo</p>");
            // A second page whose URL begins with the first one's checks that the lookup uses the
            // exact URL.
            CreatePage(url + "x", "<p>outra</p>");

            var result = (ViewResult)controller.Index(url);

            Assert.Equal("<p>conteúdo</p>", result.Model);
            // The action sets no master name.
            Assert.Equal("", result.MasterName);
            Assert.Equal("PageNotFound", ((RedirectToRouteResult)controller.Index(Web.Unique())).RouteValues["action"]);
            Assert.IsType<ViewResult>(controller.PageNotFound());
        }

        [Fact]
        public void TheCmsRouteTakesOnlyStoredPageUrls()
        {
            string url = CreatePage(Web.Unique(), "<p>rota</p>");

            var page = Route("/" + url);
            Assert.Equal("PageCustom", page.Values["controller"]);
            Assert.Equal(url, page.Values["page"]);
            // Ordinary controller paths still reach their controllers, so the CMS route accepts
            // only stored URLs.
            Assert.Equal("Cargo", Route("/Cargo/Index").Values["controller"]);
            var values = new RouteValueDictionary { { "page", url } };
            // Even a stored URL is rejected when links are generated, so the CMS route never
            // builds outbound URLs.
            Assert.False(new CmsUrlConstraint().Match(null, null, "page", values, RouteDirection.UrlGeneration));
        }

        [Fact]
        public void TheSiteMapCreatesAndEditsNodesAndIncludesPages()
        {
            var controller = Web.Controller<MapController>();
            var map = Web.Get<IMapApplication>();
            string name = Web.Unique();

            controller.Create(new MapViewModel { DESCRIPTION = name, ID_PARENT = 1 });
            var node = map.GetMap().Single(m => m.DESCRIPTION == name);
            // The new node keeps the parent it was created under. Edit then moves it to parent 2
            // and renames it, and Index's Map.Categories must show both changes.
            Assert.Equal(1, node.ID_PARENT);
            controller.Edit(new MapViewModel { ID_MAP = node.ID_MAP, DESCRIPTION = name + "b", ID_PARENT = 2 });
            Assert.Contains(((MapViewModel)((ViewResult)controller.Index()).Model).Map.Categories, m => m.DESCRIPTION == name + "b" && m.ID_PARENT == 2);

            // Empty content is accepted; the page is fetched back by its URL to learn its id.
            var page = Web.Get<IPageApplication>().GetPage(new PAGE { URL = CreatePage(Web.Unique(), "") }).Single();
            controller.IncludePage(new ViewModelCustom { IdPage = page.ID_PAGE, IdPath = node.ID_MAP });

            // GetPageByIdMap takes the node id as a string and returns the _ListMap partial, which
            // lists the node's pages plus DDLPage options that include this page.
            var list = (PartialViewResult)controller.GetPageByIdMap(node.ID_MAP.ToString());
            Assert.Equal("_ListMap", list.ViewName);
            Assert.Equal(page.ID_PAGE, ((ViewModelCustom)list.Model).Pages.Single().ID_PAGE);
            Assert.Contains(((ViewModelCustom)list.Model).DDLPage, i => i.Value == page.ID_PAGE.ToString());
        }
    }
}
