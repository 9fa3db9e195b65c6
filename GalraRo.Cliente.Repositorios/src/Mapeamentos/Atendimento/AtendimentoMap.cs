/*
 * Maps Atendimento to table HISTATECAD, with Codigo keyed on column ID, plain columns for its
 * scalar fields, and five many-to-one references that load lazily through separate selects.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Cliente;
using GalraRo.Entidades.Cliente.Atendimento;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Venda;
using GalraRo.Entidades.Vendedor;

namespace GalraRo.Cliente.Repositorios.Mapeamentos.Atendimento
{
    public class AtendimentoMap : ClassMap<GalraRo.Entidades.Cliente.Atendimento.Atendimento>
    {
        public AtendimentoMap()
        {
            Table("HISTATECAD");
            Id(m => m.Codigo, "ID");
            Map(m => m.Contato, "CONTATO");
            Map(m => m.Data, "DTATIV");
            Map(m => m.DataProximoContato, "DTCONTATO");
            Map(m => m.Lido, "LIDO");
            Map(m => m.Telefone, "TELEFONE");
            Map(m => m.Texto, "TEXTO");

            // NotFound.Ignore on Atividade and Motivo makes a key that points at no row load as a
            // null reference instead of failing. Cliente, Pedido and Vendedor have no such
            // setting.
            References<Atividade>(m => m.Atividade, "CODATIV").NotFound.Ignore().LazyLoad().Fetch.Select();
            References<Entidades.Cliente.Cliente>(m => m.Cliente, "CODCLIE").LazyLoad().Fetch.Select();
            References<Motivo>(m => m.Motivo, "MOTIVO").NotFound.Ignore().LazyLoad().Fetch.Select();
            References<Pedido>(m => m.Pedido, "NUMPED").LazyLoad().Fetch.Select();
            References<Entidades.Vendedor.Vendedor>(m => m.Vendedor, "CODVEND").LazyLoad().Fetch.Select();
        }
    }
}
