namespace GalraRo.Dominio.Entidades
{
    /// <summary>
    /// Entidade Agrupamento
    /// </summary>
    public class Agrupamento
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
        /// Obtém/Define o valor da propriedade Grupo
        /// </summary>
        public virtual int Grupo { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade Papel
        /// </summary>
        public virtual int Papel { get; set; }

        /// <summary>
        /// Obtém/Define o valor da propriedade Valor
        /// </summary>
        public virtual double Valor { get; set; }
        #endregion
    }
}
