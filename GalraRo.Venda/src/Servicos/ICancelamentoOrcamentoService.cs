using GalraRo.Core;
using GalraRo.Venda.Contratos.Orcamento.Cancelamento;

namespace GalraRo.Venda.Servicos
{
    /// <summary>
    /// Cancellation of saved orders and of their items (cut from CancelamentoOrcamentoService).
    /// </summary>
    [ObjectMap("CancelamentoOrcamentoService")]
    public interface ICancelamentoOrcamentoService
    {
        bool PermitidoCancelar(int numeroPedido, string codigoVendedor);

        CancelamentoOrcamentoContract ObterPedido(int numeroPedido);

        bool PermitidoCancelarItemPedido(int codigoItem);

        void InformarObservacaoItemCancelado(int codigoItem);

        void CancelarOrcamento(int numeroPedido, CancelarOrcamentoContract itensACancelar);
    }
}
