using System.Collections.Generic;

namespace CORE.Domain.Entities
{
    /// <summary>
    /// Prazos do contrato de experiência: o Id é o número de dias desde a admissão.
    /// </summary>
    public class ExperienviaVencer
    {
        public int IdExperienviaVencer { get; set; }
        public string Nome { get; set; }

        public static List<ExperienviaVencer> Get()
        {
            return new List<ExperienviaVencer>
            {
                new ExperienviaVencer { IdExperienviaVencer = 45, Nome = "45 dias" },
                new ExperienviaVencer { IdExperienviaVencer = 90, Nome = "90 dias" }
            };
        }
    }
}
