/*
 * Links an Item to a Categoria under its own code from ControlaOID. Categoria and Item are set
 * only by the constructor or by the Definir methods, which fetch the linked object by code through
 * its repository.
 */
using GalraRo.Repositorios.Comum;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Comum
{
    public class Classificacao : DomainBaseRepository<Classificacao, IClassificacaoRepository>
    {
        public Classificacao() { }

        public Classificacao(Item item, Categoria categoria)
        {
            Codigo = ControlaOID.Repository.ObterNovoOID();
            this.Item = item;
            this.Categoria = categoria;
        }

        public override void SaveOrUpdate()
        {
            // An instance built with the parameterless constructor has Codigo 0 and gets a fresh
            // code here on first save; a nonzero code is kept.
            this.Codigo = this.Codigo == 0 ? ControlaOID.Repository.ObterNovoOID() : this.Codigo;
            base.SaveOrUpdate();
        }

        public virtual void DefinirCategoria(int codigoCategoria)
        {
            // Skips the repository read when the current category already has this code; a null
            // current category compares unequal, so the read happens.
            if (this.Categoria?.Codigo == codigoCategoria)
                return;

            this.Categoria = Categoria.Repository.Get(codigoCategoria);
        }

        public virtual void DefinirItem(int codigoItem)
        {
            if (this.Item?.Codigo == codigoItem)
                return;

            this.Item = Item.Repository.Get(codigoItem);
        }

        #region Propriedades

        public virtual int Codigo { get; set; }
        public virtual Categoria Categoria { get; protected set; }
        public virtual Item Item { get; protected set; }

        #endregion
    }
}
