/*
 * Form screen data: the edit model, with key, Name, Descricao and user ids, and a filter on Name
 * and Descricao plus TYPE_EXPORT.
 */
namespace CORE.BackOffice.UI.ViewModels.Form
{
    public class FormViewModel
    {
        public int IdForm { get; set; }
        public string Name { get; set; }
        public string Descricao { get; set; }
        public int CREATE_USER { get; set; }
        public int USER_MODIFIED { get; set; }
    }

    public class FormFilterViewModel
    {
        public string Name { get; set; }
        public string Descricao { get; set; }
        public string TYPE_EXPORT { get; set; }
    }
}
