/*
 * Fixed list of bank account types kept in code.
 */
using System.Collections.Generic;

namespace CORE.Domain.Entities
{
    /// <summary>
    /// Tipos de conta bancária.
    /// </summary>
    public class TipoConta
    {
        public int IdTipoConta { get; set; }
        public string Nome { get; set; }

        /// <summary>
        /// Returns a new three-entry list on each call, with ids 1 to 3 in list order, so callers
        /// may change it without side effects.
        /// </summary>
        public static List<TipoConta> Get()
        {
            return new List<TipoConta>
            {
                new TipoConta { IdTipoConta = 1, Nome = "Corrente" },
                new TipoConta { IdTipoConta = 2, Nome = "Poupança" },
                new TipoConta { IdTipoConta = 3, Nome = "Salário" }
            };
        }
    }
}
