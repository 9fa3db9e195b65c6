/*
 * Plain record tying one Venda to a ContaContabil under its own code, with no behaviour.
 */
using GalraRo.Entidades.Venda;

namespace GalraRo.Entidades.Contabilidade
{
    public class FatoContabil
    {
        #region Propriedades

        public virtual int Codigo { get; set; }
        public virtual ContaContabil ContaContabil { get; set; }
        public virtual Venda.Venda Venda { get; set; }

        #endregion
    }
}
