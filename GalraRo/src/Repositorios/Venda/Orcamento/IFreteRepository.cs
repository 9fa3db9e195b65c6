/*
 * Contract that pages Frete values for an Orcamento, using a FiltrosListarFretesContract filter.
 */
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Venda.Orcamento;

namespace GalraRo.Repositorios.Venda.Orcamento
{
    [ObjectMap("FreteRepository")]
    public interface IFreteRepository
    {
        PageMessage<Frete> Listar(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento, FiltrosListarFretesContract filtros);
    }
}
