/*
 * Link row pairing one customer with one product.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace CORE.Domain.Entities
{
    public class CustomerXProduct
    {
        public int IdCustomerXProduct { get; set; }
        public int IdCustomer { get; set; }
        public int IdProduct { get; set; }
        public int CREATE_USER { get; set; }
        public int USER_MODIFIED { get; set; }
        /// <summary>
        /// Display-only; CustomerXProductRepository fills it from the nome of the funcionario row
        /// whose idfuncionario equals IdCustomer.
        /// </summary>
        [NotMapped]
        public string CustomerNome { get; set; }
        [NotMapped]
        public string ProductDescricao { get; set; }
    }
}
