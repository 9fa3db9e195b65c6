/*
 * Forecast states whose StringValue codes run one above their enum numbers; for example, Previsto
 * is 0 but coded "1". The code and the numeric value are therefore not interchangeable.
 */
using GalraRo.Core.Enums;
using GalraRo.Data.NHibernate.Mapping.EnumMapper;
using System.ComponentModel;

namespace GalraRo.Comum
{
    [TypeConverter(typeof(EnumConverter<SituacaoPrevisao>))]
    public enum SituacaoPrevisao
    {
        [StringValue("1", "Previsto")]
        Previsto = 0,

        [StringValue("2", "Consolidado")]
        Consolidado = 1,

        [StringValue("3", "Confirmado")]
        Confirmado = 2,

        [StringValue("4", "Liberado Para Pagamento")]
        LiberadoParaPagamento = 3
    }
}
