/*
 * Delivery shifts with StringValue codes "0" and "1" set by named arguments, matching their
 * implicit numbers 0 and 1.
 */
using GalraRo.Core.Enums;
using GalraRo.Data.NHibernate.Mapping.EnumMapper;
using System.ComponentModel;

namespace GalraRo.Comum
{
    public enum TurnosEntrega
    {
        [StringValue(Description = "Manhã", Value = "0")]
        Manhã,
        [StringValue(Description = "Tarde", Value = "1")]
        Tarde
    }
}
