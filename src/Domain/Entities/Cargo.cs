/*
 * Cargo row with key IdCargo, Nome, and the creating and last modifying user ids.
 */
namespace CORE.Domain.Entities
{
    public class Cargo
    {
        public int IdCargo { get; set; }
        public string Nome { get; set; }
        public int CreateUser { get; set; }
        public int UserModified { get; set; }
    }
}
