/*
 * Exposes a single paged TipoEntregaOrcamento listing that needs both the Orcamento entity and a
 * filter contract.
 */
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Venda.Orcamento;

namespace GalraRo.Repositorios.Venda.Orcamento
{
    [ObjectMap("TipoEntregaOrcamentoRepository")]
    public interface ITipoEntregaOrcamentoRepository
    {
        PageMessage<TipoEntregaOrcamento> Listar(Entidades.Venda.Orcamento.Orcamento orcamento, FiltrosListarTiposEntregaContract filtros);
    }
}
