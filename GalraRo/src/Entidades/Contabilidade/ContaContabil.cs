/*
 * Plain record linking an account code to its PlanoContas; it has no behaviour.
 */
using GalraRo.Entidades.Venda;

namespace GalraRo.Entidades.Contabilidade
{
    public class ContaContabil
    {
        #region Propriedades

        public virtual int Codigo { get; set; }
        public virtual PlanoContas PlanoContas { get; set; }

        #endregion
    }
}
