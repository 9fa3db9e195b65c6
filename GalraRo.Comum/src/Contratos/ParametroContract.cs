namespace GalraRo.Comum.Contratos
{
    /// <summary>
    /// Named system parameter. Its value is always kept as text.
    /// </summary>
    public class ParametroContract
    {
        /// <summary>
        /// Nome do parametro
        /// </summary>
        public string Nome { get; set; }

        /// <summary>
        /// Valor do parametro
        /// </summary>
        public string Valor { get; set; }
    }
}
