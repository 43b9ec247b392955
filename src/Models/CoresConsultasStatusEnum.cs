/*
 * Each status carries a hex colour in its Description attribute. ConfirmadoTelemedicia is 999,
 * outside the 1–3 sequence.
 */
using System.ComponentModel;

namespace CORE.BackOffice.UI.Models
{
    public enum CoresConsultasStatusEnum
    {
        [DescriptionAttribute("#CCCCCC")]
        Pendente = 1,
        [DescriptionAttribute("#00E461")]
        Confirmado = 2,
        [DescriptionAttribute("#BB0000")]
        Cancelado = 3,
        [DescriptionAttribute("#FF8C00")]
        ConfirmadoTelemedicia = 999
    }
}
