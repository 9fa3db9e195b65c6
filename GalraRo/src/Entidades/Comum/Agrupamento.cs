/*
 * Plain record tying an Item to a Grupo and Papel with a numeric Valor; it has no repository base
 * and no behaviour.
 */
namespace GalraRo.Entidades.Comum
{
    public class Agrupamento
    {
        #region Propriedades

        public virtual int Codigo { get; set; }
        public virtual int Grupo { get; set; }
        public virtual Item Item { get; set; }
        public virtual int Papel { get; set; }
        public virtual double Valor { get; set; }

        #endregion
    }
}
