namespace GalraRo.Dominio.Entidades
{
    /// <summary>
    /// Entidade Item
    /// </summary>
    public class Item
    {
        #region Properties
        /// <summary>
        /// Obtém/Define o valor da propriedade Codigo
        /// </summary>
        public virtual int Codigo { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade Nome
        /// </summary>
        public virtual string Nome { get; set; }
        #endregion Properties

    }
}
