/*
 * Fixed list of marital status options kept in code.
 */
using System.Collections.Generic;

namespace CORE.Domain.Entities
{
    /// <summary>
    /// Estados civis.
    /// </summary>
    public class EstadoCivil
    {
        public int IdEstadoCivil { get; set; }
        public string Nome { get; set; }

        /// <summary>
        /// Returns a fresh five-entry list on every call, with ids 1 to 5 in list order, so callers
        /// may modify it freely.
        /// </summary>
        public static List<EstadoCivil> Get()
        {
            return new List<EstadoCivil>
            {
                new EstadoCivil { IdEstadoCivil = 1, Nome = "Solteiro(a)" },
                new EstadoCivil { IdEstadoCivil = 2, Nome = "Casado(a)" },
                new EstadoCivil { IdEstadoCivil = 3, Nome = "Divorciado(a)" },
                new EstadoCivil { IdEstadoCivil = 4, Nome = "Viúvo(a)" },
                new EstadoCivil { IdEstadoCivil = 5, Nome = "União estável" }
            };
        }
    }
}
