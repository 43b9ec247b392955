/*
 * Page record with a menu name, a URL and content. ID_MAP is nullable and is the field
 * GetPageByIdMap filters on, while PageRepository treats URL as its exact column.
 */
namespace CORE.Domain.Entities
{
    public class PAGE
    {
        public int ID_PAGE { get; set; }
        public string NAME_MENU { get; set; }
        public string URL { get; set; }
        public string CONTENT { get; set; }
        public int? ID_MAP { get; set; }
        public int CREATE_USER { get; set; }
        public int USER_MODIFIED { get; set; }
    }
}
