/*
 * Records a quantity reserved from a lot for a promotion, linking an internal lot code to a
 * product. As in the other lot entity, Codigo is both the hash code and the basis of equality.
 */
namespace GalraRo.Entidades.Produto.Lote
{
    using GalraRo.Core;
    using GalraRo.Entidades.Comum;
    using GalraRo.Repositorios.Comum;
    using GalraRo.Repositorios.Produto.Lote;
    using GalraRo.Repositorios.Produto.Preco;
    using GalraRo.Spring.Data;

    public class LotePromocao : DomainBaseRepository<LotePromocao, ILotePromocaoRepository>
    {
        public virtual int Codigo { get; set; }
        
        public virtual string LoteInterno { get; set; }

        public virtual Produto Produto { get; set; }
  
        public virtual double QuantidadeReservada { get; set; }

        #region Methods

        public override bool Equals(object obj)
        {
            return GetHashCode() == obj.GetHashCode();
        }

        public override int GetHashCode()
        {
            return Codigo;
        }

        #endregion
    }
}
