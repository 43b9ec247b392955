/*
 * Settings record; ConfigurationService returns the first stored row, or an empty instance when
 * there is none.
 */
namespace CORE.Domain.Entities
{
    public class ConfigurationSystem
    {
        public int IdConfigurationSystem { get; set; }
        public string Name { get; set; }
        public string ColorSystem { get; set; }
    }
}
