/*
 * Product type screen data: the edit model, with key, Name and user ids, and a filter on Name plus
 * TYPE_EXPORT.
 */
namespace CORE.BackOffice.UI.ViewModels.ProductType
{
    public class ProductTypeViewModel
    {
        public int IdProductType { get; set; }
        public string Name { get; set; }
        public int CREATE_USER { get; set; }
        public int USER_MODIFIED { get; set; }
    }

    public class ProductTypeFilterViewModel
    {
        public string Name { get; set; }
        public string TYPE_EXPORT { get; set; }
    }
}
