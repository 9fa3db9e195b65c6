/*
 * Holds one communication value of a TipoComunicacao for an Item, optionally tied to an
 * EnderecoPessoa; its code comes from ControlaOID when built with an item.
 */
using GalraRo.Comum;
using GalraRo.Entidades.Empresa;
using GalraRo.Repositorios.Comum;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Comum
{
    public class Comunicacao
    {
        #region Construtores
        public virtual void DefinirEndereco(int codigo)
        {
            // Reads the address from its repository only when the code differs from the current
            // one, which includes when no address is set yet.
            if (this.Endereco?.Codigo == codigo)
                return;
            this.Endereco = EnderecoPessoa.Repository.Get(codigo);
        }

        protected Comunicacao() { }

        public Comunicacao(Item item)
        {
            this.Item = item;
            this.Codigo = ControlaOID.Repository.ObterNovoOID();
        }
        #endregion

        #region Propriedades

        public virtual int Codigo { get; protected set; }
        public virtual Item Item { get; protected set; }
        public virtual TipoComunicacao Tipo { get; set; }
        public virtual string Valor { get; set; }
        public virtual EnderecoPessoa Endereco { get; set; }

        #endregion
    }
}
