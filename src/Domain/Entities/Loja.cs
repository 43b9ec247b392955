/*
 * Loja row keyed by IdLoja, with Nome and the creating and modifying user ids.
 */
namespace CORE.Domain.Entities
{
    public class Loja
    {
        public int IdLoja { get; set; }
        public string Nome { get; set; }
        public int CreateUser { get; set; }
        public int UserModified { get; set; }
    }
}
