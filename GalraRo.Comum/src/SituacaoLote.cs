/*
 * Two lot states with StringValue codes "0" and "1" matching their numbers, converted through
 * EnumConverter.
 */
using GalraRo.Core.Enums;
using GalraRo.Data.NHibernate.Mapping.EnumMapper;
using System.ComponentModel;

namespace GalraRo.Comum
{
    [TypeConverter(typeof(EnumConverter<SituacaoLote>))]
    public enum SituacaoLote
    {
        [StringValue("0", "Liberado")]
        Liberado = 0,
        
        [StringValue("1", "Bloqueado")]
        Bloqueado = 1
    }
}
