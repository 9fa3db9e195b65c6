/*
 * Lists freight options for a quote: the single Listar takes both the quote entity and a
 * FiltrosListarFretesContract and returns a PageMessage<Frete> page.
 */
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.Entidades;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;

namespace GalraRo.Orcamento.Dominio.Repositorios
{
    [ObjectMap("FreteRepository")]
    public interface IFreteRepository
    {
        #region Métodos Gerais

        PageMessage<Frete> Listar(Entidades.Orcamento.Orcamento orcamento, FiltrosListarFretesContract filtros);

        #endregion
    }
}
