namespace GalraRo.Dominio.Entidades
{
    /// <summary>
    /// Entidade Categoria
    /// </summary>
    public class Categoria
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

        /// <summary>
        /// Obtém/Define o valor da propriedade NomeInterno
        /// </summary>
        public virtual string NomeInterno { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade Item
        /// </summary>
        public virtual Item Item { get; set; }
        #endregion
    }
}
