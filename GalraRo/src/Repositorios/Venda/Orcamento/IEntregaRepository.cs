/*
 * Contract that lists the RoteiroEntrega values for an Orcamento, written fully qualified since
 * Orcamento names the enclosing namespace.
 */
using GalraRo.Core;
using GalraRo.Entidades.Transporte;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Venda.Orcamento
{
    [ObjectMap("EntregaRepository")]
    public interface IEntregaRepository
    {
        IList<RoteiroEntrega> Listar(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento);
    }
}
