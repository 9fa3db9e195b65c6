namespace GalraRo.Dominio.Entidades
{
    /// <summary>
    /// The price for one branch, identified by its code string.
    /// </summary>
    public class OfertaFilial
    {
        public virtual int Codigo { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade Produto
        /// </summary>
        public virtual Produto Produto { get; set; }

        public virtual string CodigoFilial { get; set; }

        public virtual double Preco { get; set; }
    }
}
