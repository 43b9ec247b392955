/*
 * Cargo screen data: the edit model, with key, Nome and user ids, and the list filter, with Nome
 * and TYPE_EXPORT.
 */
namespace CORE.BackOffice.UI.ViewModels.Cargo
{
    public class CargoViewModel
    {
        public int IdCargo { get; set; }
        public string Nome { get; set; }
        public int CreateUser { get; set; }
        public int UserModified { get; set; }
    }

    public class CargoFilterViewModel
    {
        public string Nome { get; set; }
        public string TYPE_EXPORT { get; set; }
    }
}
