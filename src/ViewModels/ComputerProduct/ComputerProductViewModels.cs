/*
 * Links a computer to a product. The two ids are what is saved, the description fields only show
 * names, and the two SelectLists hold drop-down options; the filter picks by either id.
 */
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace CORE.BackOffice.UI.ViewModels.ComputerProduct
{
    public class ComputerProductViewModel
    {
        public int IdComputerXProduct { get; set; }
        public int IdComputer { get; set; }
        public int IdProduct { get; set; }
        /// <summary>
        /// EditableAttribute(false) marks these names as read-only in MVC metadata.
        /// </summary>
        [Editable(false)]
        public string ComputerDescription { get; set; }
        [Editable(false)]
        public string ProductDescricao { get; set; }
        public int CREATE_USER { get; set; }
        public int USER_MODIFIED { get; set; }
        public SelectList Computer { get; set; }
        public SelectList Product { get; set; }
    }

    public class ComputerProductFilterViewModel
    {
        public int IdComputer { get; set; }
        public int IdProduct { get; set; }
        public SelectList Computer { get; set; }
        public SelectList Product { get; set; }
    }
}
