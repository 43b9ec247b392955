/*
 * Computer row keyed by IdComputer, with a description and the creating and modifying user ids.
 */
namespace CORE.Domain.Entities
{
    public class Computer
    {
        public int IdComputer { get; set; }
        public string Description { get; set; }
        public int CREATE_USER { get; set; }
        public int USER_MODIFIED { get; set; }
    }
}
