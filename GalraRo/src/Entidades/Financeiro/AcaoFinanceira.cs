/*
 * Plain record linking an AtoFinanceiro to a ContaReceber under its own code.
 */
namespace GalraRo.Entidades.Financeiro
{
    public class AcaoFinanceira
    {
        #region Propriedades

        public virtual int Codigo { get; set; }
        public virtual AtoFinanceiro AtoFinanceiro { get; set; }
        public virtual ContaReceber ContaReceber { get; set; }

        #endregion
    }
}
