/*
 * Plain holder for an alert attached to a quote item, pairing a message text with the alert type.
 */
using GalraRo.Venda;
using GalraRo.Spring.Data;

namespace GalraRo.Entidades.Venda.Orcamento
{
    public class AlertaItemOrcamento
    {
        #region Propriedades

        public string Mensagem { get; set; }

        public TipoAlertaItemOrcamento Tipo { get; set; }

        #endregion Propriedades
    }
}
