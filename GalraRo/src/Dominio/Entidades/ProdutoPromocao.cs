/*
 * Links one product to one promotion and holds the promotional price and discount. It has no base
 * class, so it has no repository access.
 */
namespace GalraRo.Dominio.Entidades
{
    public class ProdutoPromocao
    {
        #region Propriedades Public
        
        public virtual int Codigo { get; set; }

        public virtual Promocao Promocao { get; set; }

        public virtual Produto Produto { get; set; }

        public virtual double Preco { get; set; }

        public virtual double Desconto { get; set; }

        #endregion
    }
}
