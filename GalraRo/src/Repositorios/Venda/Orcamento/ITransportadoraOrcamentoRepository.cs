/*
 * Lists Transportadora entities for an Orcamento in two unpaged forms, regular and redespacho,
 * each taking only the entity.
 */
using GalraRo.Core;
using GalraRo.Entidades.Transporte;
using GalraRo.Entidades.Venda.Orcamento;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Venda.Orcamento
{
    [ObjectMap("TransportadoraOrcamentoRepository")]
    public interface ITransportadoraOrcamentoRepository
    {
        IList<Transportadora> Listar(Entidades.Venda.Orcamento.Orcamento orcamento);

        IList<Transportadora> ListarRedespacho(Entidades.Venda.Orcamento.Orcamento orcamento);
    }
}
