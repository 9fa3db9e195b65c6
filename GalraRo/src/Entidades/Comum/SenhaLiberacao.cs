/*
 * Plain record with no base class or repository, holding a string Codigo and a string Nome.
 */
namespace GalraRo.Entidades.Comum
{
	public class SenhaLiberacao 
    {
        #region Propriedades Públicas

        public virtual string Codigo { get; set; }
        public virtual string Nome { get; set; }
        #endregion
    }
}
