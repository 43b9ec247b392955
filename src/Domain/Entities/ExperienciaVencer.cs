using System.Collections.Generic;

namespace CORE.Domain.Entities
{
    /// <summary>
    /// Prazos do contrato de experiência: o Id é o número de dias desde a admissão.
    /// </summary>
    public class ExperienciaVencer
    {
        public int IdExperienciaVencer { get; set; }
        public string Nome { get; set; }

        public static List<ExperienciaVencer> Get()
        {
            return new List<ExperienciaVencer>
            {
                new ExperienciaVencer { IdExperienciaVencer = 45, Nome = "45 dias" },
                new ExperienciaVencer { IdExperienciaVencer = 90, Nome = "90 dias" }
            };
        }
    }
}
