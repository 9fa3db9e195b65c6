/*
 * Maps an outgoing invoice item onto ITNFSAICAD, keyed by its invoice plus an item number. Filial,
 * ItemPedido and Produto load lazily on access, while Servico is joined eagerly in the same query.
 */
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Fiscal.NotaFiscal.Saida;
using GalraRo.Entidades.Produto;
using GalraRo.Entidades.Venda;

namespace GalraRo.Fiscal.Repositorios.NH.Mapeamentos.NotaFiscal.Saida
{
    public class ItemNotaFiscalSaidaMap : ClassMap<ItemNotaFiscalSaida>
    {
        public ItemNotaFiscalSaidaMap()
        {
            this.Table("ITNFSAICAD");

            // An item is identified by the pair (invoice NUMORD, ITEM); the same ITEM number can
            // repeat across invoices.
            this.CompositeId()
                .KeyReference(m => m.NotaFiscal, "NUMORD")
                .KeyProperty(m => m.Codigo, "ITEM");

            this.Map(m => m.DescontoUnitario, "DESCUNIT");
            this.Map(m => m.Preco, "PRECO");
            this.Map(m => m.Quantidade, "QUANT");
            this.Map(m => m.QuantidadeDevolvida, "QUANTDEV");
            this.Map(m => m.UnidadeMedida, "UNIDADE");

            // The FILIAL column is matched against Filial.Codigo, not against the branch's primary
            // key.
            this.References(m => m.Filial, "FILIAL")
                .PropertyRef("Codigo")
                .LazyLoad()
                .Fetch.Select();
            this.References(m => m.ItemPedido, "ITEMPEDIDO")
                .LazyLoad()
                .Fetch.Select();
            this.References(m => m.Produto, "CODPRO")
                .LazyLoad()
                .Fetch.Select();
            // Servico shares CODPRO with Produto; being neither inserted nor updated, CODPRO is
            // written only through Produto. When CODPRO has no service row, Servico is null
            // instead of raising an error.
            this.References(m => m.Servico, "CODPRO")
                .NotFound.Ignore()
                .Not.Insert().Not.Update()
                .Fetch.Join();
        }
    }
}
