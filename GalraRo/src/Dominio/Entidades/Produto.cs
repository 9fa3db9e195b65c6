/*
 * Models a sellable product whose price, offer state, stock figure, displayed code, description
 * and colour are worked out on read from system parameters fetched with Parametro.Obter and from
 * repository queries. Preco goes through CalcularPreco, which asks EmOferta whether an offer rule
 * applies and then takes PrecoOferta, filled once from CalcularPrecoOferta. PrecoAVista,
 * PrecoOferta, QuantidadeEstoqueCD and CodigoProduto keep a computed value in their backing
 * fields, so parameter or data changes made after that are not seen by the same instance. Reading
 * these properties can query the database, and setting ExisteImagem loads images as a side effect.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GalraRo.Core;
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Security;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Dominio.Entidades
{
    [Serializable]
    public class Produto : DomainBase<Produto, IProdutoRepository, IProdutoRules>
    {
        #region Campos

        private string _descricao;
        private string _codigoProduto;
        /// <summary>
        /// Null means not yet computed; once any value is stored, the getter returns it without
        /// checking parameters or stock again.
        /// </summary>
        private double? _quantidadeEstoqueCD;
        private bool _existeImagem;
        /// <summary>
        /// List price as set through Preco; CalcularPreco returns it whenever no offer applies.
        /// </summary>
        protected double _preco;
        /// <summary>
        /// Filled on the first read of PrecoOferta and never cleared afterwards.
        /// </summary>
        private double? _precoOferta;
        /// <summary>
        /// Null until PrecoAVista is first read or set; afterwards it holds the final discounted
        /// price.
        /// </summary>
        private double? _precoAVista;
        private string _descricaoLonga;
        private string _cor;

        #endregion

        #region Construtores

        public Produto()
        {            
        }

        /// <summary>
        /// Stores the given object in the inherited DynamicInstance property and sets nothing else.
        /// </summary>
        public Produto(object dynamicInstance)
        {
            DynamicInstance = dynamicInstance;
        }

        #endregion

        #region Propriedades Public

        //Propriedades Referenciadas na regra
        public virtual string Codigo { get; set; }

        /// <summary>
        /// Returns an explicitly set or earlier computed value. Otherwise it reads
        /// CHAVE_MOVIMENTACAO_ORCAMENTO, falling back to CHAVEMOVIMFL and then CHAVEMOVIM when a
        /// value is empty. R yields Referencia, and any other value, including empty, yields
        /// Codigo. An empty result is stored but not reused, so the lookup runs again on the next
        /// read.
        /// </summary>
        public virtual string CodigoProduto
        {
            get
            {
                if (!string.IsNullOrEmpty(_codigoProduto))
                    return _codigoProduto;

                var parametro = !string.IsNullOrEmpty(Parametro.Obter("CHAVE_MOVIMENTACAO_ORCAMENTO"))
                    ? Parametro.Obter("CHAVE_MOVIMENTACAO_ORCAMENTO")
                    : (!string.IsNullOrEmpty(Parametro.Obter("CHAVEMOVIMFL")) ? Parametro.Obter("CHAVEMOVIMFL") : Parametro.Obter("CHAVEMOVIM"));
                switch (parametro)
                {
                    case "R":
                        _codigoProduto = Referencia;
                        break;
                    case "C":
                        _codigoProduto = Codigo;
                        break;
                    default:
                        _codigoProduto = Codigo;
                        break;
                }

                return _codigoProduto;
            }
            set { _codigoProduto = value; }
        }

        public virtual string Referencia { get; set; }

        public virtual string Descricao
        {
            //Se estiver parametrizado para utilizar a descrição longa, retorna ela
            get { return Parametro.Obter("UTILIZAR_DESCRICAO_LONGA_PRODUTOS ") == "S" ? DescricaoLonga : _descricao; }
            set { _descricao = value; }   
        }

        /// <summary>
        /// Falls back to the short description when no long text is set, so a product with only a
        /// short description still shows text here.
        /// </summary>
        public virtual string DescricaoLonga
        {
            get { return string.IsNullOrEmpty(_descricaoLonga) ? _descricao : _descricaoLonga; }
            set { _descricaoLonga = value; }
        }

        /// <summary>
        /// Each read recomputes through CalcularPreco, which evaluates EmOferta and can query the
        /// database; the setter writes only the list price.
        /// </summary>
        public virtual double Preco
        {
            get { return CalcularPreco(); }
            set { _preco = value; }
        }

        /// <summary>
        /// CalcularPrecoOferta returns a non-nullable double, so after the first read the field is
        /// always set and its value is reused.
        /// </summary>
        public virtual double? PrecoOferta => _precoOferta ?? (_precoOferta = CalcularPrecoOferta());
        
        public virtual double? PrecoCompra { get; set; }
        
        /// <summary>
        /// Computed once from Preco, so it includes any offer price; assigning it directly skips
        /// the discount logic.
        /// </summary>
        public virtual double PrecoAVista
        {
            get
            {
                if (_precoAVista != null)
                    return _precoAVista.Value;

                _precoAVista = Preco;
                if (Parametro.Obter("EXIBIR_PRECO_COMISSAO_NA_CONSULTA_PRODUTOS") == "S")
                {
                    // The return-discount parameter takes priority, and DESCONTO_VENDA_VISTA is
                    // used only when that parameter is empty.
                    var desconto = !string.IsNullOrEmpty(Parametro.Obter("DESCONTO_A_VISTA_PARA_DEVOLUCAO"))
                        ? Parametro.Obter("DESCONTO_A_VISTA_PARA_DEVOLUCAO").ToDouble()
                        : Parametro.Obter("DESCONTO_VENDA_VISTA").ToDouble();
                    // The price is reduced by the percentage, so a discount of 10 gives
                    // 100 × (1 − 10/100) = 90.
                    if (desconto > 0)
                        _precoAVista *= (1 - desconto/100.0);
                }

                return _precoAVista.Value;
            }
            set { _precoAVista = value; }
        }

        public virtual string Modelo { get; set; }

        public virtual int CodigoFornecedor { get; set; }

        public virtual string NomeFornecedor { get; set; }

        public virtual Classe Classe { get; set; }

        public virtual string Status { get; set; }

        /// <summary>
        /// The C2 currency format follows the current thread culture.
        /// </summary>
        public virtual string PrecoAVistaFormatado => PrecoAVista.ToString("C2");

        public virtual string Unidade1 { get; set; }

        public virtual string Unidade2 { get; set; }

        public virtual double Quantidade { get; set; }

        public virtual string DescricaoDisponibilidade { get; set; }
        
        public virtual string CodigoFabricante { get; set; }

        public virtual double PrecoAgregado { get; set; }

        public virtual string UnidadeAgregado { get; set; }

        public virtual double? QuantidadeMinimaVenda { get; set; }

        public virtual string QuantidadeMinimaVendaFormatado
        {
            // Returns null rather than a formatted zero when no minimum is set; otherwise N2 gives
            // two decimals, for example 5 becomes 5.00.
            get { return !QuantidadeMinimaVenda.HasValue ? null : ((double)QuantidadeMinimaVenda).ToString("N2"); }
        }

        public virtual double ComissaoVenda { get; set; }

        public virtual string ComissaoVendaFormatado => ComissaoVenda.ToString("N2");

        public virtual string TextoTecnico { get; set; }

        public virtual double FatorConversao { get; set; }

        public virtual string Cor
        {
            // An explicitly set colour wins; otherwise the colour is worked out on every read from
            // availability, offer state and branch stock.
            get { return string.IsNullOrEmpty(_cor) ? ObterCorSituacao() : _cor; }
            set { _cor = value; }
        }

        public virtual double QuantidadeEstoqueCD
        {
            get
            {            
                // A value stored earlier, including one from the setter, skips all lookups.
                if (_quantidadeEstoqueCD != null) 
                    return _quantidadeEstoqueCD.Value;
                // When other-branch stock display is off, 0 is returned but not stored, so the
                // parameter is checked again on the next read.
                if (Parametro.Obter("EXIBIR_ESTOQUE_OUTRAS_FILIAIS") != "S")
                    return _quantidadeEstoqueCD ?? 0;

                // Looks up the logged-in user's priority branch; if there is none, 0 is returned
                // and not stored.
                var usuario = Usuario.Repository.ObterUsuarioLogado();
                var filialPrioritaria = Filial.Repository.ObterFilialPrioritariaUsuario(usuario);
                if (filialPrioritaria == null)
                    return _quantidadeEstoqueCD ?? 0;

                var item = Estoques != null && Estoques.Any() ? Estoques.FirstOrDefault(e => e.CodigoFilial == filialPrioritaria.Codigo) : null;
                // Available stock is quantity minus reserved for the priority branch, for example
                // 10 − 3 = 7. If no stock row matches the branch, the lifted arithmetic yields
                // null and 0 is stored.
                _quantidadeEstoqueCD = ((double?) item?.Quantidade - (double?) item?.QuantidadeReservada) ?? 0;
                return _quantidadeEstoqueCD ?? 0;
            }
            set { _quantidadeEstoqueCD = value; }
        }

        public virtual double QuantidadeEstoqueOutraFilial { get; set; }

        public virtual double QuantidadeEstoqueFilial { get; set ; }

        public virtual string TipoComponente { get; set; }

        public virtual bool ExisteImagem
        {
            get { return _existeImagem; }
            set
            {
                // Setting true loads Imagens from the repository by Codigo at once, so Codigo must
                // already be assigned; setting false leaves any existing Imagens as they are.
                _existeImagem = value;

                if (value)
                    Imagens = Repository.ListarImagens(Codigo);
            }
        }

        public virtual IList<ImagemProduto> Imagens { get; set; }

        public virtual string FatorConversaoFormatado => FatorConversao.ToString("N2");

        public virtual int? TaxaFinanceiraEspecial { get; set; }

        #endregion

        #region Associações

        public virtual IList<EstoqueProdutoFilial> Estoques { get; set; }

        public virtual Categoria Disponibilidade { get; set; }

        public virtual Fornecedor Fornecedor { get; set; }

        public virtual Categoria SistemaTintometrico { get; set; }

        public virtual IList<AreaVenda> AreasVenda { get; set; }

        #endregion

        #region Propriedades referentes as Ofertas


        /// <summary>
        /// Evaluated on every read, and the first matching parameter rule decides. The order is
        /// GRUPO_OFERTAS through the promotion repository, then PRECO_LISTA_OFERTA, stock with
        /// branch, stock with payment condition, stock alone, branch alone, and finally the query
        /// without stock or branch. Each rule costs a repository call.
        /// </summary>
        public virtual bool EmOferta
        {
            get
            {
                var promocao = Parametro.Obter("GRUPO_OFERTAS") == "S";
                var ofertasTintasRenner = Parametro.Obter("PRECO_LISTA_OFERTA") == "S";
                var ofertasPorEstoque = Parametro.Obter("CONFERE_ESTOQUE_OFERTA") == "S";
                var ofertasPorFilial = Parametro.Obter("LISTA_OFERTAS_POR_FILIAL") == "S";
                var ofertasPorFormaPagamento = Parametro.Obter("LISTA_OFERTA_POR_CONDICAO_PAGAMENTO") == "S";

                if (promocao)
                    return Promocao.Repository.ProdutoEmOferta(Codigo);

                if (ofertasTintasRenner)
                    return Oferta.Repository.ProdutoEmOfertaSemEstoque(Codigo);

                // A branch offer with stock or a general offer with stock both count; the || skips
                // the second query when the first is true.
                if (ofertasPorEstoque && ofertasPorFilial && UsuarioLogado.Current?.UserCredential != null)
                    return Oferta.Repository.ProdutoEmOfertaComEstoqueFilial(Codigo, UsuarioLogado.Current.UserCredential.CodigoFilial) || Oferta.Repository.ProdutoEmOfertaComEstoque(Codigo);

                if (ofertasPorEstoque && ofertasPorFormaPagamento)
                    return Oferta.Repository.ProdutoEmOfertaComEstoquePorFormaPagamento(Codigo);

                if (ofertasPorEstoque)
                    return Oferta.Repository.ProdutoEmOfertaComEstoque(Codigo);

                // Like the rule above, this branch is used only when there is a logged-in credential.
                if(ofertasPorFilial && UsuarioLogado.Current?.UserCredential != null)
                    return Oferta.Repository.ProdutoEmOfertaSemEstoqueComFilial(Codigo, UsuarioLogado.Current.UserCredential.CodigoFilial) || Oferta.Repository.ProdutoEmOfertaSemEstoqueSemFilial(Codigo);

                return Oferta.Repository.ProdutoEmOfertaSemEstoqueSemFilial(Codigo);
            }
        }
        
        #endregion

        #region Métodos que utilizam do Orçamento.dll
        
        /// <summary>
        /// Returns _preco when EmOferta is false, otherwise the offer price held in PrecoOferta.
        /// </summary>
        public virtual double CalcularPreco()
        {
            if (!EmOferta) return _preco;

            return PrecoOferta ?? _preco;
        }
        
       /// <summary>
       /// Follows the same rule order as EmOferta, so the price comes from the same rule that marks
       /// the product as on offer. Under GRUPO_OFERTAS or PRECO_LISTA_OFERTA it returns the list
       /// price itself.
       /// </summary>
       public virtual double CalcularPrecoOferta()
        {
            var promocao = Parametro.Obter("GRUPO_OFERTAS") == "S";
            var ofertasTintasRenner = Parametro.Obter("PRECO_LISTA_OFERTA") == "S";
            var ofertasPorEstoque = Parametro.Obter("CONFERE_ESTOQUE_OFERTA") == "S";
            var ofertasPorFilial = Parametro.Obter("LISTA_OFERTAS_POR_FILIAL") == "S";
            var ofertasPorFormaPagamento = Parametro.Obter("LISTA_OFERTA_POR_CONDICAO_PAGAMENTO") == "S";

            if (promocao)
                return _preco;

            if (ofertasTintasRenner)
                return _preco;

            if (ofertasPorEstoque && ofertasPorFilial && UsuarioLogado.Current?.UserCredential != null)
            {
                var preco = Oferta.Repository.ObterPrecoOfertaComEstoqueFilial(Codigo, UsuarioLogado.Current.UserCredential.CodigoFilial);
                // A branch price of 0 or less is treated as absent and the general stock offer
                // price is used instead; for example 0 falls back, while 49.90 is kept.
                return preco > 0 ? preco : Oferta.Repository.ObterPrecoEmOfertaComEstoque(Codigo);
            }

            if(ofertasPorEstoque && ofertasPorFormaPagamento)
                return Oferta.Repository.ObterPrecoEmOfertaComEstoquePorFormaPagamento(Codigo);
            
            if (ofertasPorEstoque)
                return Oferta.Repository.ObterPrecoEmOfertaComEstoque(Codigo);

            if(ofertasPorFilial && UsuarioLogado.Current?.UserCredential != null)
            {
                var preco = Oferta.Repository.ObterPrecoEmOfertaSemEstoqueComFilial(Codigo, UsuarioLogado.Current.UserCredential.CodigoFilial);
                // Same fallback as the stock rule: a branch price of 0 or less gives way to the
                // offer price without branch.
                return preco > 0 ? preco : Oferta.Repository.ObterPrecoEmOfertaSemEstoqueSemFilial(Codigo);
            }

            return Oferta.Repository.ObterPrecoEmOfertaSemEstoqueSemFilial(Codigo);
        }

        /// <summary>
        /// Uses QuantidadeEstoqueFilial, not QuantidadeEstoqueCD, for the stock test, and it calls
        /// EmOferta again, which repeats the offer queries.
        /// </summary>
        private string ObterCorSituacao()
        {
            if (Disponibilidade != null)
            {
                // Only the three exact NomeInterno values below get a fixed colour; any other
                // value falls through to the stock and offer check.
                switch (Disponibilidade.NomeInterno)
                {
                    case "DISPONIBILIDADE_DE_COMPRA_FORA_DE_LINHA":
                        return Color.FromArgb(0, 200, 0).ToHex();
                    case "DISPONIBILIDADE_DE_COMPRA_FORA_DO_MIX":
                        return Color.FromArgb(128, 0, 0).ToHex();
                    case "DISPONIBILIDADE_DE_COMPRA_ENCOMENDA":
                        return Color.FromArgb(236, 120, 15).ToHex();
                }
            }
            
            //Cor Preta -- Em estoque
            //Cor azul -- Itens em Promoção
            //Cor Vermelha -- Sem estoque
            if (!EmOferta == true)
                return QuantidadeEstoqueFilial > 0 ? Color.FromArgb(0, 0, 0).ToHex() : Color.FromArgb(255, 0, 0).ToHex();

            // Reached only for products on offer, which are shown blue whatever their stock.
            return Color.FromArgb(0, 0, 255).ToHex();
        }

        #endregion
    }
}
