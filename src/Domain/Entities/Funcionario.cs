/*
 * Employee row; its company id and admission date drive the probation check in FuncionarioService.
 */
using System;

namespace CORE.Domain.Entities
{
    public class Funcionario
    {
        public int IdFuncionario { get; set; }
        public string Nome { get; set; }
        public int IdCompany { get; set; }
        public DateTime DataAdmissao { get; set; }
    }
}
