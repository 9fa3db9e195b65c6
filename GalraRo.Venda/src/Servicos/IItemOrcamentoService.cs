using GalraRo.Core;
using GalraRo.Venda.Contratos.Orcamento;

namespace GalraRo.Venda.Servicos
{
    /// <summary>
    /// A quote's items with weight and count (cut from ItemOrcamentoService).
    /// </summary>
    [ObjectMap("ItemOrcamentoService")]
    public interface IItemOrcamentoService
    {
        ListarItensOrcamentoContract ListarItensOrcamento(string identificadorOrcamento);
    }
}
