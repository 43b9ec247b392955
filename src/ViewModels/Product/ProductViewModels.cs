/*
 * Product screen data: a product is saved with its type and customer ids, and the two SelectLists
 * offer the options for those ids. The filter searches Descricao and carries a TYPE_EXPORT value.
 */
using System.Web.Mvc;

namespace CORE.BackOffice.UI.ViewModels.Product
{
    public class ProductViewModel
    {
        public int IdProduct { get; set; }
        public string Descricao { get; set; }
        public int IdProductType { get; set; }
        public int IdCustomer { get; set; }
        public int CREATE_USER { get; set; }
        public int USER_MODIFIED { get; set; }
        public SelectList ProductType { get; set; }
        public SelectList Customer { get; set; }
    }

    public class ProductFilterViewModel
    {
        public string Descricao { get; set; }
        public string TYPE_EXPORT { get; set; }
    }
}
