/*
 * Extends the shared Produto with budget-aware offer and price logic. EmOferta and
 * CalcularPrecoOferta read the same five parameters on every call and walk the same chain of
 * branches in the same order, so the flag and the price always come from matching offer queries.
 * CalcularPreco uses the offer price when EmOferta is true. Otherwise it tries the price of the
 * budget's sales area and then the product's own _preco. Most branches read Orcamento, so it must
 * be set before any of these members run.
 */
using GalraRo.Dominio.Entidades;
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Spring.Data;

using System.Collections.Generic;

namespace GalraRo.Orcamento.Dominio.Entidades
{
    public class ProdutoOrcamento : GalraRo.Dominio.Entidades.Produto
    {
        /// <summary>
        /// Static, so it is shared by every instance. It is filled from the object factory on first
        /// access and then reused.
        /// </summary>
        private static IProdutoOrcamentoRepository _repository;
        /// <summary>
        /// The new modifier hides the base Repository, so ProdutoOrcamento.Repository returns the
        /// budget-specific interface while Produto.Repository keeps returning its own.
        /// </summary>
        public static new IProdutoOrcamentoRepository Repository
        {
            get { return _repository ?? (_repository = GalraRo.Spring.ObjectFactory.GetObject<IProdutoOrcamentoRepository>()); }
        }

        /// <summary>
        /// Source of AreaVenda and CodigoFilial for the queries below. If it is null, every branch
        /// that reads it throws NullReferenceException.
        /// </summary>
        public virtual Orcamento.Orcamento Orcamento { get; set; }
        
        public override bool EmOferta 
        {
            get
            {
                // A parameter counts as on only when its value is exactly "S"; "s", null or any
                // other text counts as off. Because parameters are reread on each get, a parameter
                // change takes effect on the next call.
                var ofertaPorGrupo = GalraRo.Dominio.Entidades.Parametro.Obter("GRUPO_OFERTAS") == "S";
                var precoOferta = GalraRo.Dominio.Entidades.Parametro.Obter("PRECO_LISTA_OFERTA") == "S";
                var consultarEstoqueOferta = GalraRo.Dominio.Entidades.Parametro.Obter("CONFERE_ESTOQUE_OFERTA") == "S";
                var listaOfertasFilial = GalraRo.Dominio.Entidades.Parametro.Obter("LISTA_OFERTAS_POR_FILIAL") == "S";
                var listaOfertaCondicaoPagto = GalraRo.Dominio.Entidades.Parametro.Obter("LISTA_OFERTA_POR_CONDICAO_PAGAMENTO") == "S";

                // The first matching branch wins. For example, with CONFERE_ESTOQUE_OFERTA and
                // LISTA_OFERTAS_POR_FILIAL both "S" and the first two parameters off, the branch
                // stock check runs and LISTA_OFERTA_POR_CONDICAO_PAGAMENTO is never looked at.
                if (ofertaPorGrupo)
                {
                    // Group offers go to the promotion repository and use only the product code,
                    // so Orcamento is not read here.
                    return Spring.Data.DomainBaseRepository<Promocao, GalraRo.Orcamento.Dominio.Repositorios.IPromocaoRepository>.Repository.ProdutoEmOferta(Codigo);
                }
                else if (precoOferta)
                {
                    return Spring.Data.DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ProdutoEmOfertaSemEstoque(Codigo,new List<int>() { Orcamento.AreaVenda });
                }
                else if (consultarEstoqueOferta && listaOfertasFilial)
                {
                    // Because of short-circuit ||, the second query runs only when the branch
                    // stock check is false. It repeats the stock check without a branch and with a
                    // null area list instead of the budget's sales area.
                    return (Spring.Data.DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ProdutoEmOfertaComEstoqueFilial(Codigo, Orcamento.CodigoFilial)
                        || Spring.Data.DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ProdutoEmOfertaComEstoque(Codigo, null));
                }
                else if (consultarEstoqueOferta && listaOfertaCondicaoPagto)
                {
                    return Spring.Data.DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ProdutoEmOfertaComEstoquePorFormaPagamento(Codigo, new List<int>() { Orcamento.AreaVenda });
                }
                else if (consultarEstoqueOferta)
                {
                    return Spring.Data.DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ProdutoEmOfertaComEstoque(Codigo, new List<int>() { Orcamento.AreaVenda });
                }
                else if (listaOfertasFilial)
                {
                    // Same two-step check as the stock case above, without the stock condition:
                    // first with the budget's branch, then without a branch.
                    return (Spring.Data.DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ProdutoEmOfertaSemEstoqueComFilial(Codigo, Orcamento.CodigoFilial, null)
                        || Spring.Data.DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ProdutoEmOfertaSemEstoqueSemFilial(Codigo, null));
                }
                else
                {
                    // Fallback when none of the parameters is on: offers without a stock check and
                    // without a branch, limited to the budget's sales area.
                    return Spring.Data.DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ProdutoEmOfertaSemEstoqueSemFilial(Codigo, new List<int>() { Orcamento.AreaVenda });
                }
            }
        }

        /// <summary>
        /// Takes the first available of these: the offer price when the product is on offer, a
        /// positive sales-area price, then _preco. For example, not on offer, AreaVenda 3 with
        /// PrecoVenda 0 and _preco 10.5 returns 10.5.
        /// </summary>
        public override double CalcularPreco()
        {
            double? valor = null;

            // EmOferta repeats its parameter reads and repository query on each call to
            // CalcularPreco.
            if (EmOferta)
                valor = PrecoOferta;

            if (valor != null)
                return valor.Value;

            // A sales area of 0 skips the lookup and leaves areaVenda null, so the base price is
            // used.
            var areaVenda = Orcamento.AreaVenda != 0 ? DomainBaseRepository<AreaVenda, IAreaVendaRepository>.Repository.Obter(Codigo, Orcamento.AreaVenda) : null;

            // Only a positive area price overrides the product's own price. Zero, a negative value
            // or a missing area all fall back to _preco.
            return (areaVenda != null && areaVenda.PrecoVenda > 0 ? areaVenda.PrecoVenda : this._preco);
        }

        /// <summary>
        /// Branch order mirrors EmOferta. Both the group-offer branch and the list-price branch
        /// return the plain _preco, and the other branches ask the offer repository for a price.
        /// </summary>
        public override double CalcularPrecoOferta()
        {
            var ofertaPorGrupo = GalraRo.Dominio.Entidades.Parametro.Obter("GRUPO_OFERTAS") == "S";
            var precoOferta = GalraRo.Dominio.Entidades.Parametro.Obter("PRECO_LISTA_OFERTA") == "S";
            var consultarEstoqueOferta = GalraRo.Dominio.Entidades.Parametro.Obter("CONFERE_ESTOQUE_OFERTA") == "S";
            var listaOfertasFilial = GalraRo.Dominio.Entidades.Parametro.Obter("LISTA_OFERTAS_POR_FILIAL") == "S";
            var listaOfertaCondicaoPagto = GalraRo.Dominio.Entidades.Parametro.Obter("LISTA_OFERTA_POR_CONDICAO_PAGAMENTO") == "S";

            if (ofertaPorGrupo)
            {
                return _preco;
            }
            else if (precoOferta)
            {
                return _preco;
            }
            else if (consultarEstoqueOferta && listaOfertasFilial)
            {
                // A branch price of 0 or less counts as not found. The branch-free stock price
                // with a null area list is returned in that case.
                var ofertaFilialComEstoque = Spring.Data.DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ObterPrecoOfertaComEstoqueFilial(Codigo, Orcamento.CodigoFilial, null);

                if (ofertaFilialComEstoque > 0)
                    return ofertaFilialComEstoque;
                else
                    return Spring.Data.DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ObterPrecoEmOfertaComEstoque(Codigo, null);
            }
            else if (consultarEstoqueOferta && listaOfertaCondicaoPagto)
            {
                return Spring.Data.DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ObterPrecoEmOfertaComEstoquePorFormaPagamento(Codigo, new List<int>() { Orcamento.AreaVenda });
            }
            else if (consultarEstoqueOferta)
            {
                return Spring.Data.DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ObterPrecoEmOfertaComEstoque(Codigo, new List<int>() { Orcamento.AreaVenda });
            }
            else if (listaOfertasFilial)
            {
                // Same fallback without the stock condition: a positive branch price wins,
                // otherwise the branch-free query runs with a null area list.
                var ofertaFilialSemEstoque = Spring.Data.DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ObterPrecoEmOfertaSemEstoqueComFilial(Codigo, Orcamento.CodigoFilial, null);

                if (ofertaFilialSemEstoque > 0)
                    return ofertaFilialSemEstoque;
                
               return Spring.Data.DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ObterPrecoEmOfertaSemEstoqueSemFilial(Codigo, null);
            }
            else
            {
                // Fallback when no parameter is on: the offer price without a stock check or
                // branch, limited to the budget's sales area.
                return Spring.Data.DomainBaseRepository<Oferta, IOfertaRepository>.Repository.ObterPrecoEmOfertaSemEstoqueSemFilial(Codigo, new List<int>() { Orcamento.AreaVenda });
            }
        }
    }
}
