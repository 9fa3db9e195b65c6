/*
 * Plain record pairing a numeric code with a name; it has no behaviour.
 */
namespace GalraRo.Entidades.Comum
{
    public class AreaVenda
    {
        #region Propriedades

        public virtual int Codigo { get; set; }
        public virtual string Nome { get; set; }

        #endregion
    }
}
