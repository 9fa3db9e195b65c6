/*
 * Maps delivery-history entries to HISTENTCAD, linking each entry to an invoice through NUMORD and
 * a carrier through CODTRAN, both loaded lazily by separate selects.
 */
using FluentNHibernate.Mapping;
using GalraRo.Data.NHibernate.Mapping.EnumMapper;
using GalraRo.Entidades.Fiscal.NotaFiscal.Saida;
using GalraRo.Entidades.Transporte;


namespace GalraRo.Transporte.Repositorios.NH.Mapeamentos
{
    public class HistoricoExpedicaoMap : ClassMap<HistoricoExpedicao>
    {
        public HistoricoExpedicaoMap()
        {
            Table("HISTENTCAD");
            Id(m => m.Codigo, "ID");
            Map(m => m.Data, "DTHIST");
            Map(m => m.DataPrevisaoEntrega, "DTPREVENT").Nullable();
            Map(m => m.Observacao, "TEXTO");
            Map(m => m.Responsavel, "RESPENTR").Nullable();
            // The situation is converted by the TypeUserType custom type rather than the default
            // enum mapping, and the column may be null.
            Map(m => m.Situacao, "TIPOHIST").CustomType<TypeUserType<SituacaoHistoricoExpedicao>>().Nullable();
            Map(m => m.Usuario, "USUARIO");
            References(m => m.NotaFiscal, "NUMORD").LazyLoad().Fetch.Select();
            References(m => m.Transportadora, "CODTRAN").LazyLoad().Fetch.Select();
        }
    }
}
