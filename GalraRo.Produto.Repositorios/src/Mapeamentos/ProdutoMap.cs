/*
 * Maps the product entity onto table PRODUTOCAD with Fluent NHibernate, keyed by CODPRO. Most
 * properties are plain columns, and a few are read-only SQL formulas evaluated on load. The three
 * references and four child collections load lazily through separate selects. Two extra tables,
 * COMPLEMENTOPRODUTO and PRODGESCAD, share the CODPRO key and are optional joins, so a product
 * with no row in them still loads with those properties null.
 */
using FluentNHibernate;
using FluentNHibernate.Mapping;
using GalraRo.Core;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Fornecedor;
using GalraRo.Entidades.Produto;
using GalraRo.Entidades.Produto.Estoque;
using GalraRo.Entidades.Produto.Preco;
using System;

namespace GalraRo.Produto.Repositorios.Mapeamentos
{
    public class ProdutoMap : ClassMap<Entidades.Produto.Produto>
    {
        public ProdutoMap()
        {
            Table("PRODUTOCAD");
            // Assigned means NHibernate never generates the key, so Codigo must be set before the
            // entity is saved.
            Id(m => m.Codigo, "CODPRO").GeneratedBy.Assigned();
            // The discriminator has no column: the formula is a quoted literal built from
            // FenixConfig.Sistema when this map is constructed (a value ABC yields the SQL 'ABC'),
            // so every row loaded through the resulting session factory reports the same
            // discriminator value.
            DiscriminateSubClassesOnColumn(string.Empty).Formula(string.Format("'{0}'", FenixConfig.Sistema));

            Map(m => m.Referencia, "CODINTERNO").Nullable();
            Map(m => m.Descricao, "DESCR").Nullable();
            Map(m => m.Unidade1, "UNID1").Nullable();
            Map(m => m.Unidade2, "UNID2").Nullable();
            Map(m => m.Preco, "PRECOVEN");
            // Both properties read PRECOVEN, but only Preco is written. After a load,
            // PrecoOriginal keeps the stored price while Preco may be changed and saved.
            Map(m => m.PrecoOriginal, "PRECOVEN").Not.Insert().Not.Update();
            Map(m => m.Modelo, "MODELO").Nullable();
            Map(m => m.Status, "STATUS").Nullable();
            Map(m => m.Status2, "STATUS2").Nullable();
            Map(m => m.Status3, "STATUS3").Nullable();
            Map(m => m.Status4, "STATUS4").Nullable();
            Map(m => m.Status5, "STATUS5").Nullable();
            Map(m => m.PrecoCompra, "PRECOCOMP").Nullable();
            Map(m => m.FatorConversao, "FACONV").Nullable();
            Map(m => m.DigitoVerificador, "DV").Nullable();
            Map(m => m.ComissaoVenda, "COMISVENDA").Nullable();
            Map(m => m.CodigoMensagem, "CM").Nullable();
            Map(m => m.DataCadastro, "DTCADAST").Nullable();
            Map(m => m.Origem, "ORIGEM").Nullable();
            Map(m => m.PesoLiquido, "PESOUNIT").Nullable();
            Map(m => m.ClassificacaoFiscal, "CF").Nullable();
            Map(m => m.AliquotaICMS, "ALIQICMS").Nullable();
            Map(m => m.FlagEtiqueta, "FLAGETIQ").Nullable();
            Map(m => m.TextoNotaFiscal, "TEXTONF").Nullable();
            Map(m => m.BloqueiaProduto, "BLOQPROD").Nullable();
            Map(m => m.CodigoNCM, "CODIGONCM").Nullable();
            Map(m => m.VendaSemQuantidadeDisponivel, "SEMDISP").Nullable();
            Map(m => m.CadastroFranquia, "CADASTROFRANQUIA").Nullable();
            Map(m => m.CodigoNatureza, "CODNATU").Nullable();
            Map(m => m.Tipo, "TIPO").Nullable();
            Map(m => m.Serie, "SERIE").Nullable();
            Map(m => m.ControleLote, "CONTROLELOTE").Nullable();
            Map(m => m.PaisOrigem, "PAISORIGEM").Nullable();
            Map(m => m.CodigoBarrasEmbalagem, "CODBARRASEMB").Nullable();
            Map(m => m.QuantidadeEmbalagem, "QTEMBALAGEM").Nullable();
            Map(m => m.QuantidadeVolume, "QTVOLUME").Nullable();
            Map(m => m.TemEstocagem, "TEMESTOCAGEM").Nullable();
            // The subquery yields 1 when at least one IMAGEMPRODUTO row has this product's CODPRO
            // and 0 otherwise. It is recomputed on each load and never persisted, so it does not
            // reflect images added in the current session until the product is reloaded.
            Map(m => m.ExisteImagem).Formula("(select case when count(*) > 0 then 1 else 0 end from IMAGEMPRODUTO i where i.CODPRO = CODPRO)").Not.Insert().Not.Update();

            // Each reference is a nullable foreign key loaded only when first accessed, by its own
            // select.
            References(m => m.Disponibilidade, "DISPONIBILIDADE").Nullable().LazyLoad().Fetch.Select();
            References(m => m.Fornecedor, "CODFOR").Nullable().LazyLoad().Fetch.Select();
            References(m => m.Classe, "CLASPROD").Nullable().LazyLoad().Fetch.Select();

            // Inverse makes the stock side own CODPRO, so each Estoque must point to its product
            // before flushing. AllDeleteOrphan deletes stock rows removed from the collection.
            HasMany(m => m.Estoques).KeyColumn("CODPRO").Inverse().LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan();
            // Reveal.Member maps the private field _imagens. Because this collection is not
            // inverse, NHibernate sets CODPRO on the images from the product side.
            HasMany<ImagemProduto>(Reveal.Member<Entidades.Produto.Produto>("_imagens")).KeyColumn("CODPRO").LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan();
            HasMany(m => m.AreasVenda).KeyColumn("CODPRO").LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan();
            HasMany(m => m.OutrasReferencias).KeyColumn("CODPRO").Inverse().LazyLoad().Fetch.Select().Cascade.AllDeleteOrphan();

            #region COMPLEMENTOPRODUTO
            // Optional with Fetch.Join selects this table through an outer join in the same query
            // as the product. Because the join is optional, a COMPLEMENTOPRODUTO row is written
            // only when at least one of these properties is non-null.
            Join("COMPLEMENTOPRODUTO", j =>
            {
                j.Fetch.Join().Optional();
                j.KeyColumn("CODPRO");

                j.Map(m => m.CodigoFabricante, "CODPROFABRICANTE").Nullable();
                j.Map(m => m.TaxaFinanceiraEspecial, "TAXAFINANCEIRAESPECIAL").Nullable();
                j.Map(m => m.QuantidadeMinimaVenda, "VENDAMINIMA").Nullable();
                j.Map(m => m.TipoComponente, "TIPOCOMPONENTE").Nullable();
                j.Map(m => m.DescricaoLonga, "DESCRICAOLONGA").Nullable();
                j.Map(m => m.CodigoCEST, "CODIGOCEST").Nullable();
                j.Map(m => m.TipoEntrega, "TIPOENTREGA").Nullable();
                j.Map(m => m.Observacao, "OBSERVACAO").Nullable();
                j.Map(m => m.MarkupMinimoVenda, "MARKUPMINVENDA").Nullable();
                j.Map(m => m.DescontoFabricante, "DESCFABRICANTE").Nullable();
                j.Map(m => m.ImprimirVolumeNotaFiscal, "IMPRIMIRVOLUMENF").Nullable();
                j.Map(m => m.Volume, "VOLUME").Nullable();
                j.Map(m => m.BloquearEncomenda, "BLOQUEARENCOMENDA").Nullable();
                j.Map(m => m.BloquearPesagem, "BLOQUEARPESAGEM").Nullable();
                j.Map(m => m.PrazoEntrega, "PRAZOENTREGA").Nullable();
                j.Map(m => m.CodigoEmbalagem, "CODEMBALAGEM").Nullable();
                j.Map(m => m.CodigoComponente, "CODCOMPONENTE").Nullable();
                j.Map(m => m.CodigoColecao, "CODCOLECAO").Nullable();
                j.Map(m => m.CodigoBase, "CODBASE").Nullable();
                j.Map(m => m.ProdutoControlado, "PRODUTOCONTROLADO").Nullable();
                j.Map(m => m.CodigoProdutoExterno, "CODPROEXTERNO").Nullable();
                j.Map(m => m.Embalagem, "EMBALAGEM").Nullable();
                j.Map(m => m.DataPrecoCompra, "DTATUPRECOCOMP").Nullable();
                j.Map(m => m.UnidadeCompra, "UNIDCOMPRA").Nullable();

                j.References(m => m.SistemaTintometrico, "SISTEMATINTOMETRICO").Nullable().LazyLoad().Fetch.Select();
            });
            #endregion

            #region PRODGESCAD
            Join("PRODGESCAD", j =>
            {
                j.Fetch.Join().Optional();
                j.KeyColumn("CODPRO");

                // Each of the ten text columns is wrapped in isnull so that one null part becomes
                // an empty string instead of making the whole concatenation null. When no
                // PRODGESCAD row exists, the result is an empty string. The value is read-only.
                j.Map(m => m.TextoTecnico)
                    .Formula("(isnull(texto01,'') + isnull(texto02,'') + isnull(texto03,'') + isnull(texto04,'') + isnull(texto05,'') + isnull(texto06,'') + isnull(texto07,'') + isnull(texto08,'') + isnull(texto09,'') + isnull(texto10,''))")
                    .Not.Insert().Not.Update();
            });
            #endregion
        }
    }
}
