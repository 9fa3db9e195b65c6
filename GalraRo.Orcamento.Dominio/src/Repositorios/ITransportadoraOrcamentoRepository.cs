/*
 * Lists Transportadora entries for an Orcamento through two separate calls, Listar and
 * ListarRedespacho. Each returns a whole IList without paging.
 */
using GalraRo.Core;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using System.Collections.Generic;

namespace GalraRo.Orcamento.Dominio.Repositorios
{
    [ObjectMap("TransportadoraOrcamentoRepository")]
    public interface ITransportadoraOrcamentoRepository
    {
        IList<Transportadora> Listar(Entidades.Orcamento.Orcamento orcamento);
        IList<Transportadora> ListarRedespacho(Entidades.Orcamento.Orcamento orcamento);
    }
}
