/*
 * Credit types whose StringValue codes are one above their numbers; for example, Normal is 0 but
 * coded "1", and NaoDefinido is 3 but coded "4".
 */
using GalraRo.Core.Enums;
using GalraRo.Data.NHibernate.Mapping.EnumMapper;
using System.ComponentModel;
namespace GalraRo.Comum
{
    [TypeConverter(typeof(EnumConverter<TipoCredito>))]
    public enum TipoCredito
    {
        /// <summary>
        /// Normal
        /// </summary>
        [StringValue("1", "Normal")]
        Normal = 0,

        /// <summary>
        /// Bloqueado
        /// </summary>
        [StringValue("2", "Bloqueado")]
        Bloqueado = 1,

        /// <summary>
        /// Liberado
        /// </summary>
        [StringValue("3", "Liberado")]
        Liberado = 2,

        /// <summary>
        /// Não definido
        /// </summary>
        [StringValue("4", "Não definido")]
        NaoDefinido = 3
    }
}
