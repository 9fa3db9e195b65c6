/*
 * A product seen within a quote. It extends Produto and overrides EmOferta, CalcularPreco and
 * CalcularPrecoOferta so that, when a quote is available, offer checks and prices depend on system
 * parameters and on the quote's sale area and branch. The quote comes from the Orcamento property,
 * which falls back to the "Orcamento" entry of the current context. With no quote, each override
 * defers to Produto. CalcularPreco chains the others: offer price first, then the sale-area price,
 * then Preco.
 */
using GalraRo.Core.Contexts;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Produto.Preco;
using GalraRo.Repositorios.Produto.Preco;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring;
using GalraRo.Spring.Data;
using System;
using System.Collections.Generic;

namespace GalraRo.Entidades.Venda.Orcamento
{
    public class ProdutoOrcamento : GalraRo.Entidades.Produto.Produto
    {
        /// <summary>
        /// Backing field: set through the setter or filled from the context on first read.
        /// </summary>
        private Orcamento _orcamento;
        /// <summary>
        /// Static, so one resolved repository is shared by all instances.
        /// </summary>
        private static IProdutoOrcamentoRepository _repository;

        public virtual Boolean Repetido { get; set; }

        /// <summary>
        /// Verifica se o produto está em oferta
        /// </summary>
        public override Boolean EmOferta
        {
            // The parameters are reread on each call, and the first matching branch wins in a
            // fixed order: GRUPO_OFERTAS, PRECO_LISTA_OFERTA, stock check with branch, stock check
            // with payment condition, stock check alone, branch alone, then the default. Example:
            // when CONFERE_ESTOQUE_OFERTA and LISTA_OFERTAS_POR_FILIAL are both "S", the
            // branch-and-stock rule applies and LISTA_OFERTA_POR_CONDICAO_PAGAMENTO is ignored.
            // CalcularPrecoOferta follows the same order, so keep the two in step.
            get
            {
                if (Orcamento == null)
                    return base.EmOferta;

                var bGrupoOferta = Parametro.Igual("GRUPO_OFERTAS", "S");
                var bPrecoListaOferta = Parametro.Igual("PRECO_LISTA_OFERTA", "S");
                var bConfereEstoqueOferta = Parametro.Igual("CONFERE_ESTOQUE_OFERTA", "S");
                var bListaOfertasPorFilial = Parametro.Igual("LISTA_OFERTAS_POR_FILIAL", "S");
                var bListaOfertasPorCondicaoPagamento = Parametro.Igual("LISTA_OFERTA_POR_CONDICAO_PAGAMENTO", "S");

                // The group-offer rule overrides every other flag and checks only the product
                // code.
                if (bGrupoOferta)
                    return DomainBaseRepository<Promocao, IPromocaoRepository>.Repository.ProdutoEmOferta(Codigo);

                if (bPrecoListaOferta)
                    return DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ProdutoEmOfertaSemEstoque(Codigo, new List<int> { Orcamento.AreaVenda });

                // This branch and the one at 364 read Orcamento.Filial.Codigo, so the quote needs
                // a Filial here. The branch-specific stock offer is tried first, and the general
                // stock offer is the fallback.
                if (bConfereEstoqueOferta && bListaOfertasPorFilial)
                {
                    return DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ProdutoEmOfertaComEstoqueFilial(Codigo, Orcamento.Filial.Codigo) ||
                           DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ProdutoEmOfertaComEstoque(Codigo);
                }

                // This rule is reached only when stock checking is on and the branch rule above
                // was not taken.
                if (bConfereEstoqueOferta && bListaOfertasPorCondicaoPagamento)
                    return DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ProdutoEmOfertaComEstoquePorFormaPagamento(Codigo, new List<int> { Orcamento.AreaVenda });

                if (bConfereEstoqueOferta)
                    return DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ProdutoEmOfertaComEstoque(Codigo, new List<int> { Orcamento.AreaVenda });

                if (bListaOfertasPorFilial)
                {
                    // Without stock checking, the offer for the quote's branch is tried first,
                    // then an offer with no branch.
                    return DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ProdutoEmOfertaSemEstoqueComFilial(Codigo, Orcamento.Filial.Codigo) ||
                           DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ProdutoEmOfertaSemEstoqueSemFilial(Codigo);
                }

                // Default rule: an offer without stock or branch conditions, filtered by the
                // quote's sale area.
                return DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ProdutoEmOfertaSemEstoqueSemFilial(Codigo, new List<int> { Orcamento.AreaVenda });
            }
        }

        public virtual Orcamento Orcamento
        {
            // Once read from the context, the quote is kept even if the context later changes.
            // Assigning null makes the next read consult the context again.
            get { return _orcamento ?? (_orcamento = Context.Current.GetData<Orcamento>("Orcamento")); }
            set { _orcamento = value; }
        }

        /// <summary>
        /// Resolved through ObjectFactory on first use and cached in the static field.
        /// </summary>
        public static IProdutoOrcamentoRepository Repository => _repository ?? (_repository = ObjectFactory.GetObject<IProdutoOrcamentoRepository>());

        /// <summary>
        /// Obtem o preço de venda do item, se for informado o parâmetro considerarOferta como true e o produto estiver em oferta retorna o preço de oferta, senão
        /// verifica se existe o preço do produto na área de venda do orçamento.
        /// </summary>
        /// <returns>Preco da oferta, se o produto estiver em oferta, caso não o Preço da área de venda do orcamento ou o 
        /// preço base caso o produto não possua o preço pela a área de venda</returns>
        public override Double CalcularPreco(Boolean considerarOferta = true)
        {
            if (Orcamento == null)
                return base.CalcularPreco(considerarOferta);

            Double? preco = null;

            // With considerarOferta false, short-circuiting skips EmOferta and its repository
            // queries.
            if (considerarOferta && EmOferta)
                preco = PrecoOferta;

            // preco is set only when offers are considered and the product is in offer; otherwise
            // pricing falls through to the sale area.
            if (preco != null)
                return (Double)preco;

            // A sale area of 0 means no area lookup is made.
            var eAreaVenda = Orcamento.AreaVenda == 0 ? null : DomainBaseRepository<ProdutoAreaVenda, IProdutoAreaVendaRepository>.Repository.Obter(Codigo, Orcamento.AreaVenda);

            // The area price wins only when it is positive. Example: no area record, or an area
            // price of 0, returns Preco instead.
            return eAreaVenda != null && eAreaVenda.PrecoVenda > 0d ? eAreaVenda.PrecoVenda : Preco;
        }

        /// <summary>
        ///  Obtem o preço de oferta do produto
        /// </summary>
        /// <returns>Retorna o preco de oferta do produto </returns>
        public override Double CalcularPrecoOferta()
        {
            // No quote means the base offer price is used.
            if (Orcamento == null)
                return base.CalcularPrecoOferta();

            var bGrupoOferta = Parametro.Igual("GRUPO_OFERTAS", "S");
            var bPrecoListaOferta = Parametro.Igual("PRECO_LISTA_OFERTA", "S");
            var bConfereEstoqueOferta = Parametro.Igual("CONFERE_ESTOQUE_OFERTA", "S");
            var bListaOfertasPorFilial = Parametro.Igual("LISTA_OFERTAS_POR_FILIAL", "S");
            var bListaOfertasPorCondicaoPagamento = Parametro.Igual("LISTA_OFERTA_POR_CONDICAO_PAGAMENTO", "S");

            // Both the group-offer and price-list-offer rules return PrecoSemOferta, without
            // querying Oferta.
            if (bGrupoOferta)
                return PrecoSemOferta;

            if (bPrecoListaOferta)
                return PrecoSemOferta;

            if (bConfereEstoqueOferta && bListaOfertasPorFilial)
            {
                // A branch price that is not greater than 0 falls back to the stock offer price
                // with no branch. Example: the branch returns 0, so the general price is used.
                var preco = DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ObterPrecoOfertaComEstoqueFilial(Codigo, Orcamento.Filial.Codigo);

                return preco > 0 ? preco : DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ObterPrecoEmOfertaComEstoque(Codigo);
            }

            if (bConfereEstoqueOferta && bListaOfertasPorCondicaoPagamento)
                return DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ObterPrecoEmOfertaComEstoquePorFormaPagamento(Codigo, new List<int> { Orcamento.AreaVenda });

            if (bConfereEstoqueOferta)
                return DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ObterPrecoEmOfertaComEstoque(Codigo, new List<int> { Orcamento.AreaVenda });

            if (bListaOfertasPorFilial)
            {
                // celular holds the offer price for the quote's branch; zero or less falls back to
                // the price with no branch.
                var celular = DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ObterPrecoEmOfertaSemEstoqueComFilial(Codigo, Orcamento.Filial.Codigo);

                return celular > 0 ? celular : DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ObterPrecoEmOfertaSemEstoqueSemFilial(Codigo);
            }

            // The default mirrors the last rule of EmOferta and is filtered by the quote's sale
            // area.
            return DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ObterPrecoEmOfertaSemEstoqueSemFilial(Codigo, new List<int> { Orcamento.AreaVenda });
        }
    }
}
