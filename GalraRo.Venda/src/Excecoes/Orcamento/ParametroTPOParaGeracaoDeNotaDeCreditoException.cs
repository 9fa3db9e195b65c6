/*
 * Domain error saying the TPO parameter for credit note generation on order cancellation must be
 * configured before an order can be cancelled.
 */
using GalraRo.Core.Exceptions;

namespace GalraRo.Venda.Excecoes.Orcamento
{    
    public class ParametroTPOParaGeracaoDeNotaDeCreditoException : DomainLayerException
    {
        public ParametroTPOParaGeracaoDeNotaDeCreditoException() : base("O parâmetro 'TPO para geração de nota de crédito no cancelamento do pedido' deve estar configurado para efetuar o cancelamento do pedido. Favor configurar o parâmetro.")
        {
        }
    }
}
