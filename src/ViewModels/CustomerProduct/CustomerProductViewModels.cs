/*
 * Links a customer to a product, laid out like the computer-product models: ids to save, names to
 * show, SelectLists of options, and a filter on either id.
 */
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace CORE.BackOffice.UI.ViewModels.CustomerProduct
{
    public class CustomerProductViewModel
    {
        public int IdCustomerXProduct { get; set; }
        public int IdCustomer { get; set; }
        public int IdProduct { get; set; }
        /// <summary>
        /// EditableAttribute(false) makes these read-only in MVC metadata; they carry names next to
        /// the ids.
        /// </summary>
        [Editable(false)]
        public string CustomerNome { get; set; }
        [Editable(false)]
        public string ProductDescricao { get; set; }
        public int CREATE_USER { get; set; }
        public int USER_MODIFIED { get; set; }
        public SelectList Customer { get; set; }
        public SelectList Product { get; set; }
    }

    public class CustomerProductFilterViewModel
    {
        public int IdCustomer { get; set; }
        public int IdProduct { get; set; }
        public SelectList Customer { get; set; }
        public SelectList Product { get; set; }
    }
}
