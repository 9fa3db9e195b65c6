/*
 * Lists TipoEntregaOrcamento entries one page at a time for a given Orcamento, narrowed by
 * filters. Unlike ITipoEntregaRepository, it needs an Orcamento.
 */
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;

namespace GalraRo.Orcamento.Dominio.Repositorios
{
    [ObjectMap("TipoEntregaOrcamentoRepository")]
    public interface ITipoEntregaOrcamentoRepository
    {
        PageMessage<TipoEntregaOrcamento> Listar(Entidades.Orcamento.Orcamento orcamento, FiltrosListarTiposEntregaContract filtros);
    }
}
