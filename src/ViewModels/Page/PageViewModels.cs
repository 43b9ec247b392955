/*
 * CMS page data: CONTENT holds the page's HTML, ID_MAP is nullable so a page can be left out of
 * the site map, and the filter searches NAME_MENU and URL.
 */
namespace CORE.BackOffice.UI.ViewModels.Page
{
    public class PageViewModel
    {
        public int ID_PAGE { get; set; }
        public string NAME_MENU { get; set; }
        public string URL { get; set; }
        public string CONTENT { get; set; }
        public int? ID_MAP { get; set; }
        public int CREATE_USER { get; set; }
        public int USER_MODIFIED { get; set; }
    }

    public class PageFilterViewModel
    {
        public string NAME_MENU { get; set; }
        public string URL { get; set; }
    }
}
