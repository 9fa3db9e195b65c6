namespace GalraRo.Dominio.Entidades
{
    /// <summary>
    /// Entidade DadoAdicional
    /// </summary>
    public class DadoAdicional
    {
        #region Properties
        /// <summary>
        /// Obtém/Define o valor da propriedade Codigo
        /// </summary>
        public virtual int Codigo { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade Valor
        /// </summary>
        public virtual string Valor { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade Tipo
        /// </summary>
        public virtual Categoria Tipo { get; set; }
        #endregion Properties
    }
}
