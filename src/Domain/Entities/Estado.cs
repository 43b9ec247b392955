/*
 * Fixed list of the Brazilian federative units, built in code rather than read through a
 * repository.
 */
using System.Collections.Generic;

namespace CORE.Domain.Entities
{
    /// <summary>
    /// Unidades federativas do Brasil.
    /// </summary>
    public class Estado
    {
        /// <summary>
        /// Consecutive ids from 1 to 27, assigned in list order.
        /// </summary>
        public int IdEstado { get; set; }
        /// <summary>
        /// The two-letter code of the unit.
        /// </summary>
        public string Nome { get; set; }

        /// <summary>
        /// Builds a new list on every call, so a caller that sorts or edits the result does not
        /// affect later calls. All 27 entries have unique ids, and no lookup by id is offered here,
        /// so callers search the returned list themselves.
        /// </summary>
        public static List<Estado> Get()
        {
            return new List<Estado>
            {
                new Estado { IdEstado = 1, Nome = "AC" },
                new Estado { IdEstado = 2, Nome = "AL" },
                new Estado { IdEstado = 3, Nome = "AP" },
                new Estado { IdEstado = 4, Nome = "AM" },
                new Estado { IdEstado = 5, Nome = "BA" },
                new Estado { IdEstado = 6, Nome = "CE" },
                new Estado { IdEstado = 7, Nome = "DF" },
                new Estado { IdEstado = 8, Nome = "ES" },
                new Estado { IdEstado = 9, Nome = "GO" },
                new Estado { IdEstado = 10, Nome = "MA" },
                new Estado { IdEstado = 11, Nome = "MT" },
                new Estado { IdEstado = 12, Nome = "MS" },
                new Estado { IdEstado = 13, Nome = "MG" },
                new Estado { IdEstado = 14, Nome = "PA" },
                new Estado { IdEstado = 15, Nome = "PB" },
                new Estado { IdEstado = 16, Nome = "PR" },
                new Estado { IdEstado = 17, Nome = "PE" },
                new Estado { IdEstado = 18, Nome = "PI" },
                new Estado { IdEstado = 19, Nome = "RJ" },
                new Estado { IdEstado = 20, Nome = "RN" },
                new Estado { IdEstado = 21, Nome = "RS" },
                new Estado { IdEstado = 22, Nome = "RO" },
                new Estado { IdEstado = 23, Nome = "RR" },
                new Estado { IdEstado = 24, Nome = "SC" },
                new Estado { IdEstado = 25, Nome = "SP" },
                new Estado { IdEstado = 26, Nome = "SE" },
                new Estado { IdEstado = 27, Nome = "TO" }
            };
        }
    }
}
