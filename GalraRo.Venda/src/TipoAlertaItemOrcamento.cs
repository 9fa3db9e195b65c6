namespace GalraRo.Venda
{
    /// <summary>
    /// Kind of an alert shown on a quote item.
    /// </summary>
    public enum TipoAlertaItemOrcamento
    {
        Geral,
        EntregaPendente
    }
}
