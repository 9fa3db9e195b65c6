/*
 * Holds a branch-specific offer price for a product. It has no domain base class, so it exposes no
 * repository or rules.
 */
namespace GalraRo.Entidades.Produto.Preco
{
    using GalraRo.Entidades.Comum;
    using GalraRo.Entidades.Empresa;
    using GalraRo.Repositorios.Produto.Preco;
    using GalraRo.Spring.Data;

    public class OfertaFilial
    {
        #region Properties

        public virtual int Codigo { get; set; }

        public virtual Filial Filial { get; set; }
        
        public virtual double Preco { get; set; }

        public virtual Produto Produto { get; set; }

        #endregion
    }
}
