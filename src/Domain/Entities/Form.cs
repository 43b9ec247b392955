/*
 * Form (screen) record with a name, a description and the creating and modifying user ids;
 * ProfileXForm rows grant profiles access to it.
 */
namespace CORE.Domain.Entities
{
    public class Form
    {
        public int IdForm { get; set; }
        public string Name { get; set; }
        public string Descricao { get; set; }
        public int CREATE_USER { get; set; }
        public int USER_MODIFIED { get; set; }
    }
}
