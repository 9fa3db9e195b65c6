/*
 * Address classification types keyed by fixed numeric codes, each carrying a description only.
 * Unlike most sibling enums it has no TypeConverter attribute. Its members are not in numeric
 * order (1064, 1069, 1068 and so on), so declaration order does not follow value.
 */
using GalraRo.Core.Enums;
using GalraRo.Data.NHibernate.Mapping.EnumMapper;
using System.ComponentModel;

namespace GalraRo.Comum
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

        [StringValue(Description = "Emissão de Relatórios")]
        EmissaoRelatorios = 11847
    }
}
