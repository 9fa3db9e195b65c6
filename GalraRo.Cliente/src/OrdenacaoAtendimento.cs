/*
 * Sort orders for atendimento listings. Each member carries a string code and a label through
 * StringValue, and the enum declares an EnumConverter as its TypeConverter. DataProximoContato
 * takes the implicit value 2, which matches its code "2".
 */
using System.ComponentModel;
using GalraRo.Core.Enums;
using GalraRo.Data.NHibernate.Mapping.EnumMapper;

[TypeConverter(typeof(EnumConverter<OrdenacaoAtendimento>))]
public enum OrdenacaoAtendimento
{
    [StringValue("1", "Data")] 
    Data = 1,

    [StringValue("2", "Próximo Contato")]
    DataProximoContato
}
