/*
 * Contract, not built on IRepositoryBase, for Autorizado values of an Orcamento: get one for the
 * orçamento, or page them with a filter contract.
 */
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Venda.Orcamento;

namespace GalraRo.Repositorios.Venda.Orcamento
{
    [ObjectMap("AutorizadoRepository")]
    public interface IAutorizadoRepository
    {
        Autorizado Obter(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento);
        PageMessage<Autorizado> Listar(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento, FiltrosListarAutorizadosContract filtros);
    }
}
