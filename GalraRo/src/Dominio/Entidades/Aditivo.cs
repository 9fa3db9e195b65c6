namespace GalraRo.Dominio.Entidades
{
    /// <summary>
    /// Entidade Aditivo
    /// </summary>
    public class Aditivo
    {
        #region Properties
        /// <summary>
        /// Obtém/Define o valor da propriedade Codigo
        /// </summary>
        public virtual int Codigo { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade Item
        /// </summary>
        public virtual Item Item { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade DadoAdicional
        /// </summary>
        public virtual DadoAdicional DadoAdicional { get; set; }
        
        /// <summary>
        /// Obtém/Define o valor da propriedade ValorTexto
        /// </summary>
        public virtual string ValorTexto { get; set; }

       /// <summary>
        /// Obtém/Define o valor da propriedade ValorTextoLongo
        /// </summary>
        public virtual string ValorTextoLongo { get; set; }
        
        /// <summary>
        /// Obtém/Define o valor da propriedade ValorNumerico
        /// </summary>
        public virtual double ValorNumerico { get; set; }
        #endregion Properties
    }
}
