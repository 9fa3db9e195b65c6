/*
 * Plain record holding only a numeric code, with no behaviour.
 */
namespace GalraRo.Entidades.Financeiro
{
    public class AtoFinanceiro
    {
        #region Propriedades

        public virtual int Codigo { get; set; }

        #endregion
    }
}
