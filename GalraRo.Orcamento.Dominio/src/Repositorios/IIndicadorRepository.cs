/*
 * Listar returns paged, filtered Indicador lists scoped to a quote, and Obter returns a single
 * Indicador by its int code without needing a quote.
 */
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Orcamento.Comum.Pesquisa;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;

namespace GalraRo.Orcamento.Dominio.Repositorios
{
    [ObjectMap("IndicadorRepository")]
    public interface IIndicadorRepository
    {
        #region Métodos Gerais

        PageMessage<Indicador> Listar(Entidades.Orcamento.Orcamento orcamento, FiltrosIndicadorContract filtros);

        Indicador Obter(int codigoIndicador);

        #endregion
    }
}
