/*
 * Contact channel types used by ComunicacaoContract.Tipo. Each member's StringValue code is its
 * own number written as text, so converting between code and numeric value needs no lookup table.
 * EnumConverter handles type conversion.
 */
using System.ComponentModel;
using GalraRo.Core.Enums;
using GalraRo.Data.NHibernate.Mapping.EnumMapper;

namespace GalraRo.Comum
{
    [TypeConverter(typeof(EnumConverter<TipoComunicacao>))]
    public enum TipoComunicacao
    {
        [StringValue("1071", Description = "Telefone")]
        Telefone = 1071,

        [StringValue("1072", Description = "Fax")]
        Fax = 1072,

        [StringValue("1073", Description = "E-mail de comunicação")]
        EmailComunicacao = 1073,

        [StringValue("1075", Description = "Telefone Celular")]
        TelefoneCelular = 1075,

        [StringValue("1121", Description = "Usuário")]
        Usuario = 1121,

        [StringValue("19526", Description = "CNPJ de entrega")]
        CnpjEntrega = 19526,

        [StringValue("19530", Description = "Insc Est Entrega")]
        InscricaoEstadualEntrega = 19530,

        [StringValue("32979", Description = "E-mail de comunicação NFe")]
        EmailComunicacaoNFe = 32979,

        [StringValue("34362", Description = "E-mail Intranet")]
        EmailIntranet = 34362
    }
}
