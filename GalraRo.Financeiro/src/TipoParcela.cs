/*
 * Parcel kinds with fixed values 0 to 2, each carrying a StringValue description;
 * ParcelaContract.Tipo holds one.
 */
using GalraRo.Core.Enums;

namespace GalraRo.Financeiro
{
    public enum TipoParcela
    {
        [StringValue(Description = "À Vista")]
        Vista = 0,

        [StringValue(Description = "Entrada")]
        Entrada = 1,

        [StringValue(Description = "A Prazo")]
        Prazo = 2
    }
}
