/*
 * Product type row keyed by IdProductType, with a name and the creating and modifying user ids.
 */
namespace CORE.Domain.Entities
{
    public class ProductType
    {
        public int IdProductType { get; set; }
        public string Name { get; set; }
        public int CREATE_USER { get; set; }
        public int USER_MODIFIED { get; set; }
    }
}
