/*
 * Represents one product inside a promotion, with its offer price, discount and quantity counters.
 * The product is loaded by code first and the sale area afterwards, because the area lookup needs
 * the product code. The id comes from the shared OID generator, either at construction or on first
 * save.
 */
namespace GalraRo.Entidades.Produto.Preco
{
    using GalraRo.Core;
    using GalraRo.Core.Exceptions;
    using GalraRo.Entidades.Comum;
    using GalraRo.Repositorios.Comum;
    using GalraRo.Repositorios.Produto;
    using GalraRo.Repositorios.Produto.Preco;
    using GalraRo.Spring.Data;

    public class ProdutoPromocao : DomainBaseRepository<ProdutoPromocao, IProdutoPromocaoRepository>
    {
        #region DomainBaseRepository overrides

        public override void SaveOrUpdate()
        {
            // Instances built through the protected constructor start with Codigo 0, so a fresh id
            // is drawn here before the base save.
            if (Codigo == 0)
                Codigo = DomainBaseRepository<ControlaOID, IControlaOIDRepository>.Repository.ObterNovoOID();

            base.SaveOrUpdate();
        }

        #endregion

        #region Methods

        public virtual void DefinirProduto(string codigoProduto)
        {
            if (Produto?.Codigo == codigoProduto) return;
            // Inside this class Produto.Repository resolves to the static repository of the
            // Produto type, so the lookup works even while the property is still null.
            Produto = Produto.Repository.Obter(codigoProduto);
        }

        public virtual void DefinirAreaVenda(int? codigoAreaVenda)
        {
            if (codigoAreaVenda == null ||
                AreaVenda?.Codigo == codigoAreaVenda.Value)
                return;
            
            // This check comes after the early return, so a null or unchanged area code never
            // needs a product.
            if (Produto == null)
                throw new DomainLayerException("Não é possível definir área de venda sem produto");

            AreaVenda = DomainBaseRepository<Entidades.Produto.Preco.ProdutoAreaVenda, IProdutoAreaVendaRepository>.Repository.Obter(Produto.Codigo, codigoAreaVenda.Value);
        }

        #endregion

        #region Constructors

        protected ProdutoPromocao()
        {
        }

        public ProdutoPromocao(Promocao promocao)
        {
            Promocao = promocao;
            Codigo = DomainBaseRepository<ControlaOID, IControlaOIDRepository>.Repository.ObterNovoOID();
        }

        #endregion

        #region Properties

        public virtual ProdutoAreaVenda AreaVenda { get; set; }

        public virtual int Codigo { get; set; }

        public virtual double Desconto { get; set; }

        public virtual double Preco { get; set; }

        /// <summary>
        /// Falls back to the product's price without offer when no area is set, in which case
        /// Produto must not be null.
        /// </summary>
        public virtual double PrecoOriginal => AreaVenda?.PrecoVenda
                                               ?? Produto.PrecoSemOferta;

        public virtual Produto Produto { get; set; }

        public virtual Promocao Promocao { get; set; }

        public virtual double QuantidadeDisponivel { get; set; }

        public virtual double QuantidadeOfertada { get; set; }

        public virtual double QuantidadeReserva { get; set; }

        public virtual double QuantidadeVendida { get; set; }

        #endregion
    }
}
