/*
 * Country entity that Estado.DefinirPais loads by code or builds from a contract, then saves at
 * once.
 */
using GalraRo.Repositorios.Comum;
using GalraRo.Spring.Data;
using Newtonsoft.Json;

namespace GalraRo.Entidades.Comum
{
    /// <summary>
    /// Country stored as an Item with CID 45 and scope 7.
    /// </summary>
    public class Pais : ItemBase<Pais, IPaisRepository>
    {
        public Pais()
            : base(45, 7)
        {
        }

        #region Propriedades

        public virtual string DDI { get; set; }
        public virtual string Sigla { get; set; }
        #endregion

        public virtual void DefinirCodigoIntegracao(string codigoIntegracao)
        {
            // ItemBase creates the Item on first need and saves it with this code before the
            // country is saved.
            this.DefinirCodigoItem(codigoIntegracao);
        }
    }
}
