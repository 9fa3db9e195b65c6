/*
 * Maps Comunicacao to the COMUNICACAO table: a value, a type and lazy references to the owning
 * Item and an Endereco.
 */
using FluentNHibernate.Mapping;
using GalraRo.Data.NHibernate.Mapping.EnumMapper;
using GalraRo.Comum;
using GalraRo.Entidades.Comum;

namespace GalraRo.Dominio.Repositorios.Mapeamentos
{
    public class ComunicacaoMap : ClassMap<Comunicacao>
    {
        public ComunicacaoMap()
        {
            Table("COMUNICACAO");

            Id(m => m.Codigo, "OID").GeneratedBy.Assigned();

            Map(m => m.Valor, "VALOR");

            // RTIPO is read and written through the custom TypeUserType for TipoComunicacao, not
            // as a plain column value.
            Map(m => m.Tipo, "RTIPO").CustomType<TypeUserType<TipoComunicacao>>();

            References(m => m.Item, "RITEM")
                .LazyLoad().Fetch.Select();

            References(m => m.Endereco, "RENDERECO")
                .LazyLoad().Fetch.Select();
        }
    }
}
