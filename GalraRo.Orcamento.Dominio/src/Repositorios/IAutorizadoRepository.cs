/*
 * Looks up authorized persons for a quote: Listar returns a PageMessage page narrowed by
 * FiltrosListarAutorizadosContract, and Obter returns a single Autorizado for the quote and takes
 * no filter.
 */
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.Entidades;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;

namespace GalraRo.Orcamento.Dominio.Repositorios
{
    [ObjectMap("AutorizadoRepository")]
    public interface IAutorizadoRepository
    {
        #region Métodos Gerais

        PageMessage<Autorizado> Listar(Entidades.Orcamento.Orcamento orcamento, FiltrosListarAutorizadosContract filtros);

        Autorizado Obter(Entidades.Orcamento.Orcamento orcamento);

        #endregion
    }
}
