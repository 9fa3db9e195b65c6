/*
 * Plain record holding only a numeric code, referenced by ContaReceber.
 */
namespace GalraRo.Entidades.Financeiro
{
    public class BorderoAReceber
    {
        #region Propriedades

        public virtual int Codigo { get; set; }

        #endregion
    }
}
