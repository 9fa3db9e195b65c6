/*
 * Instalment kinds 0 to 2 with Portuguese display texts; Vista is 0, the default of an unset
 * value.
 */
using GalraRo.Core.Enums;

namespace GalraRo.Comum.Enum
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
