/*
 * Link row pairing one computer with one product, plus two display-only names.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace CORE.Domain.Entities
{
    public class ComputerXProduct
    {
        public int IdComputerXProduct { get; set; }
        public int IdComputer { get; set; }
        public int IdProduct { get; set; }
        public int CREATE_USER { get; set; }
        public int USER_MODIFIED { get; set; }
        /// <summary>
        /// These are not table columns; they are filled from aliases in
        /// ComputerXProductRepository's joined select.
        /// </summary>
        [NotMapped]
        public string ComputerDescription { get; set; }
        [NotMapped]
        public string ProductDescricao { get; set; }
    }
}
