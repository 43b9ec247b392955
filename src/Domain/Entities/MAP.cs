/*
 * Menu map node; ID_PARENT is nullable, and FL_ACTIVE flags the node as active.
 */
namespace CORE.Domain.Entities
{
    public class MAP
    {
        public int ID_MAP { get; set; }
        public string DESCRIPTION { get; set; }
        public int? ID_PARENT { get; set; }
        public bool FL_ACTIVE { get; set; }
    }
}
