/*
 * Computer screen data: the edit model, with key, Description and user ids, and a filter that
 * holds only Description.
 */
namespace CORE.BackOffice.UI.ViewModels.Computer
{
    public class ComputerViewModel
    {
        public int IdComputer { get; set; }
        public string Description { get; set; }
        public int CREATE_USER { get; set; }
        public int USER_MODIFIED { get; set; }
    }

    public class ComputerFilterViewModel
    {
        public string Description { get; set; }
    }
}
