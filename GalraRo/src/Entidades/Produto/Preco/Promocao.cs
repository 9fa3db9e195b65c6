/*
 * Models a promotion and assembles its parts: products with offer prices, payment plans, and
 * branches authorized through ItensAutorizados. The Adicionar and Atualizar methods change only
 * in-memory lists, creating each list on first use. Salvar persists the whole object. On the first
 * save, while Codigo is still 0, Salvar creates the backing Item, takes its code as the
 * promotion's code and points each authorized item already in the list at it.
 */
namespace GalraRo.Entidades.Produto.Preco
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using GalraRo.Comum.Contratos;
    using GalraRo.Core;
    using GalraRo.Entidades.Comum;
    using GalraRo.Entidades.Empresa;
    using GalraRo.Repositorios.Produto.Preco;
    using GalraRo.Spring.Data;

    public class Promocao : DomainBaseRepository<Promocao, IPromocaoRepository>
    {
        #region Methods

        public virtual void Salvar()
        {
            if (Codigo == 0)
            {
                // Nome and CodigoItem are read here, and their getters fall back to Item's values
                // only when nothing was assigned.
                Item = Item.Criar(Nome, 252, 7, CodigoItem);
                Codigo = Item.Codigo;

                DefinirItemItensAutorizados();
            }
            
                Repository.SaveOrUpdate(this);
        }

        private void DefinirItemItensAutorizados()
        {
            if (ItensAutorizados == null || !ItensAutorizados.Any())
                return;

            foreach (var item in ItensAutorizados)
            {
                item.Item = Item;
            }
        }

        public virtual void AdicionarProduto(string codigoProduto, GalraRo.Produto.Contratos.Preco.OfertaProdutoContract ofertaProduto)
        {
            var produto = new ProdutoPromocao(this)
                              {
                                  Preco = ofertaProduto.Preco,
                                  Desconto = 0d,
                                  QuantidadeOfertada = ofertaProduto.QuantidadeOfertada,
                                  QuantidadeReserva = 0d,
                                  QuantidadeVendida = 0d
                              };

            // The product must be resolved before the area, since DefinirAreaVenda throws when
            // Produto is null.
            produto.DefinirProduto(codigoProduto);
            produto.DefinirAreaVenda(ofertaProduto.CodigoAreaVenda);

            Produtos = Produtos ?? new List<ProdutoPromocao>();
            // There is no check for an existing entry, so adding the same product twice leaves two
            // entries.
            Produtos.Add(produto);
        }

        public virtual void AtualizarFormaPagamento(FormaPagamentoOfertaContract contract)
        {
            FormasPagamento = FormasPagamento ?? new List<PromocaoPlano>();
            // The constructor draws a new OID even when the plan is discarded below.
            var promocaoPlano = new PromocaoPlano(this);
            {
                promocaoPlano.DefinirFormaPagamento(contract.Codigo);
                promocaoPlano.DefinirTipoDocumento(contract.CodigoTipoDocumento);
                // TipoDocumento stays null when the payment form or the document type could not be
                // resolved, and such a plan is dropped. Being non-null here also guarantees
                // FormaPagamento is set for the comparison.
                if (promocaoPlano.TipoDocumento != null)
                {
                    // A plan is kept only if no existing one has the same payment form and
                    // document type codes.
                    if (!FormasPagamento.Any(f => f.FormaPagamento.Codigo == promocaoPlano.FormaPagamento.Codigo &&
                        f.TipoDocumento.Codigo == promocaoPlano.TipoDocumento.Codigo))
                    {
                        FormasPagamento.Add(promocaoPlano);
                    }
                }
            }
        }

        public virtual void AdicionarFiliais(IList<Filial> filiais)
        {
            if (filiais == null)
                return;
            
            ItensAutorizados = ItensAutorizados ?? new List<ItemAutorizado>();
            foreach (var filial in filiais)
            {
                // Skips a branch whose Oid already matches the code of an authorized person's
                // Item, so repeated calls do not add the same branch twice.
                if (ItensAutorizados.Any(i => i.Pessoa.Item.Codigo == filial.Oid))
                    continue;

                var itemAutorizado = new ItemAutorizado(DomainBaseRepository<Pessoa, Repositorios.Comum.IPessoaRepository>.Repository.Obter(filial.Oid))
                {
                    AprovadoPor = 7,
                    CanceladoPor = 7
                };
                ItensAutorizados.Add(itemAutorizado);
            }
        }

        #endregion

        #region Properties

        public virtual int Codigo { get; set; }
        
        public virtual Item Item { get; set; }

        public virtual IList<Filial> Filiais { get; set; }

        public virtual IList<ItemAutorizado> ItensAutorizados { get; set; }

        public virtual IList<PromocaoPlano> FormasPagamento { get; set; }

        public virtual DateTime? Inicio { get; set; }

        private string _nome;
        public virtual string Nome
        {
            get { return _nome ?? (_nome = Item?.Nome); }
            set { _nome = value; }
        }

        private string _codigoItem;
        public virtual string CodigoItem
        {
            get { return _codigoItem ?? (_codigoItem = Item?.CodigoItem); }
            set { _codigoItem = value; }
        }

        public virtual IList<ProdutoPromocao> Produtos { get; set; }

        public virtual DateTime? Termino { get; set; }
       
        #endregion
    }
}
