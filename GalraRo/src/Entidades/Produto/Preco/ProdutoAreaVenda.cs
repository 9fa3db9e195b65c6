namespace GalraRo.Entidades.Produto.Preco
{
    using GalraRo.Core;
    using GalraRo.Entidades.Comum;
    using GalraRo.Repositorios.Produto.Preco;
    using GalraRo.Spring.Data;

    /// <summary>
    /// Price of a product in one sales area.
    /// </summary>
    public class ProdutoAreaVenda : DomainBaseRepository<ProdutoAreaVenda, IProdutoAreaVendaRepository>
    {
        #region Properties

        public virtual AreaVenda AreaVenda { get; set; }

        public virtual int Codigo { get; set; }

        public virtual string Descricao { get; set; }

        public virtual double PrecoMinimo { get; set; }

        public virtual double PrecoVenda { get; set; }

        public virtual Produto Produto { get; set; }

        #endregion

        #region DomainBaseRepository overrides

        ///<inheritdoc/>
        public override bool Equals(object obj)
        {
            // Equal when product code and area code both match; any other object is not equal.
            var outro = obj as ProdutoAreaVenda;
            return outro != null && object.Equals(Produto.Codigo, outro.Produto.Codigo) && Codigo == outro.Codigo;
        }

        ///<inheritdoc/>
        public override int GetHashCode()
        {
            // Combines the hashes of product code and area code; Produto must be set.
            return unchecked((this.Produto.Codigo.GetHashCode() * 397) ^ Codigo.GetHashCode());
        }
        #endregion
    }
}
