/*
 * Loja screen data: the edit model, with key, Nome and user ids, and the list filter, with Nome
 * and TYPE_EXPORT.
 */
namespace CORE.BackOffice.UI.ViewModels.Loja
{
    public class LojaViewModel
    {
        public int IdLoja { get; set; }
        public string Nome { get; set; }
        public int CreateUser { get; set; }
        public int UserModified { get; set; }
    }

    public class LojaFilterViewModel
    {
        public string Nome { get; set; }
        public string TYPE_EXPORT { get; set; }
    }
}
