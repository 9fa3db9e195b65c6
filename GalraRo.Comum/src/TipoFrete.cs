/*
 * Freight responsibility codes whose numbers equal their StringValue codes. The set jumps from 3
 * to 9 for SemFrete.
 */
using GalraRo.Core.Enums;

namespace GalraRo.Comum
{
    public enum TipoFrete
    {
        [StringValue("1", "Por conta do emitente")]
        PorContaEmitente = 1,

        [StringValue("2", "Por conta do destinatário")]
        PorContaDestinatario = 2,

        [StringValue("3", "Por conta de terceiros")]
        PorContaTerceiros = 3,

        [StringValue("9", "Sem frete")]
        SemFrete = 9
    }
}
