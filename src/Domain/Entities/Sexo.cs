/*
 * Fixed two-entry list of sex options kept in code.
 */
using System.Collections.Generic;

namespace CORE.Domain.Entities
{
    /// <summary>
    /// Sexos.
    /// </summary>
    public class Sexo
    {
        public int IdSexo { get; set; }
        public string Nome { get; set; }

        /// <summary>
        /// Returns a new list on every call, with id 1 for Masculino and id 2 for Feminino.
        /// </summary>
        public static List<Sexo> Get()
        {
            return new List<Sexo>
            {
                new Sexo { IdSexo = 1, Nome = "Masculino" },
                new Sexo { IdSexo = 2, Nome = "Feminino" }
            };
        }
    }
}
