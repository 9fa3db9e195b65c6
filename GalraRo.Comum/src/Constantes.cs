namespace GalraRo.Comum
{
    /// <summary>
    /// Fixed numeric identifiers used in the business rules.
    /// </summary>
    public static class Constantes
    {
        /// <summary>
        /// Papel do rateio onde o objeto será cliente, na grid de condições para oferta
        /// </summary>
        public const int PapelCondicaoParaOferta = 27790;
    }
}
