/*
 * Represents the stock of one product at one branch as a persisted entity. Its identity is the
 * pair of product code and branch code, used by both Equals and GetHashCode. Salvar hands the
 * instance to the repository, and CancelarReserva lowers the reserved amount without letting it go
 * below zero.
 */
namespace GalraRo.Entidades.Produto.Estoque
{
    using GalraRo.Core;
    using GalraRo.Repositorios.Produto.Estoque;
    using GalraRo.Spring.Data;

    public class EstoqueProdutoFilial : DomainBaseRepository<EstoqueProdutoFilial, IEstoqueProdutoFilialRepository>
    {
        #region Properties

        public virtual string CodigoFilial { get; set; }

        public virtual Produto Produto
        {
            get; set;
        }

        public virtual double Quantidade { get; set; }

        public virtual double QuantidadeDisponivel { get; set; }

        public virtual double? QuantidadeMinimaVenda { get; set; }

        public virtual double QuantidadeReservada { get; set; }

        public virtual double QuantidadeTransito { get; set; }
 
        public virtual double QuantidadePedidoFornecedor { get; set; }

        public virtual double? QuantidadeNaoEntregueExpedicao { get; set; }
        
        public virtual double? QuantidadeNaoEntregueFutura{ get; set; }
        
        #endregion

        #region DomainBaseRepository overrides 
        
        ///<inheritdoc/>
        public override bool Equals(object obj)
        {
            // Equal when product code and branch code both match; any other object is not equal.
            var outro = obj as EstoqueProdutoFilial;
            if (outro == null) return false;
            // Produto must be set on both instances, since its Codigo is read without a null
            // check.
            return object.Equals(CodigoFilial, outro.CodigoFilial) && object.Equals(Produto.Codigo, outro.Produto.Codigo);
        }

        ///<inheritdoc/>
        public override int GetHashCode()
        {
            // The hash comes from the product code followed by the branch code, so instances that
            // are equal produce the same value.
            return string.Format("{0}{1}", this.Produto.Codigo, CodigoFilial).ToInt32();
        }

        public virtual void Salvar()
        {
            Repository.SaveOrUpdate(this);
        }
        #endregion

        public virtual void CancelarReserva(double quantidade)
        {
            // Subtracts and clamps at zero: with 10 reserved, cancelling 4 leaves 6 and cancelling
            // 15 leaves 0.
            QuantidadeReservada = (QuantidadeReservada - quantidade) > 0 ? (QuantidadeReservada - quantidade) : 0;
        }
    }
}
