/*
 * Delivery types coded by the letters C, E and F, while their numeric values run 0 to 2.
 * EnumConverter handles conversion.
 */
using GalraRo.Core.Enums;
using GalraRo.Data.NHibernate.Mapping.EnumMapper;
using System.ComponentModel;

namespace GalraRo.Comum
{
    [TypeConverter(typeof(EnumConverter<TipoEntrega>))]
    public enum TipoEntrega
    {
        [StringValue("C", "Caixa")]
        Caixa = 0,

        [StringValue("E", "Expedição")]
        Expedicao = 1,

        [StringValue("F", "Futura")]
        Futura = 2
    }
}
