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
            // Equality is hash equality; obj must not be null.
            return GetHashCode() == obj.GetHashCode();
        }

        ///<inheritdoc/>
        public override int GetHashCode()
        {
            // Concatenates product code and area code and parses it, e.g. "123" and 45 give 12345;
            // Produto must be set.
            return string.Format("{0}{1}", this.Produto.Codigo, Codigo).ToInt32();
        }
        #endregion
    }
}
