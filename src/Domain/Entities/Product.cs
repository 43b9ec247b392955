/*
 * Product row holding its description, the ids of its product type and customer, and the creating
 * and modifying user ids.
 */
namespace CORE.Domain.Entities
{
    public class Product
    {
        public int IdProduct { get; set; }
        public string Descricao { get; set; }
        public int IdProductType { get; set; }
        public int IdCustomer { get; set; }
        public int CREATE_USER { get; set; }
        public int USER_MODIFIED { get; set; }
    }
}
