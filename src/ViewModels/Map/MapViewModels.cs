/*
 * One site-map node. ID_PARENT is nullable, and Map carries the node list that Index shows.
 */
using CORE.BackOffice.UI.Controllers;

namespace CORE.BackOffice.UI.ViewModels.Map
{
    public class MapViewModel
    {
        public int ID_MAP { get; set; }
        public string DESCRIPTION { get; set; }
        public int? ID_PARENT { get; set; }
        public SeededCategories Map { get; set; }
    }
}
