/*
 * Address classification kinds whose values are fixed codes listed out of numeric order; each
 * carries a Portuguese display text through StringValue.
 */
using GalraRo.Core.Enums;

namespace GalraRo.Comum.Enum
{
    
    public enum TipoClassificacaoEndereco
    {
        [StringValue(Description = "Entrega")]
        Entrega = 1064,

        [StringValue(Description = "Faturamento")]
        Faturamento = 1069,

        [StringValue(Description = "Comercial")]
        Comercial = 1068,

        [StringValue(Description = "Cobrança")]
        Cobranca = 1065,

        [StringValue(Description = "Residencial")]
        Residencial = 1067,

        [StringValue(Description = "Correspondência")]
        Correspondencia = 1066,

        /// <summary>
        /// EmissaoRelatorios lies far outside the 1064 to 1069 run used by the other six.
        /// </summary>
        [StringValue(Description = "Emissão de Relatórios")]
        EmissaoRelatorios = 11847
    }
}
