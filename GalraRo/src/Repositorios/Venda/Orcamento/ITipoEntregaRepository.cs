/*
 * Reads TipoEntrega records: the full unpaged list, or one selected by its string code.
 */
using GalraRo.Core;
using GalraRo.Entidades.Venda.Orcamento;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Venda.Orcamento
{
    [ObjectMap("TipoEntregaRepository")]
    public interface ITipoEntregaRepository
    {
        IList<TipoEntrega> Listar();

        TipoEntrega Obter(string codigoTipoEntrega);
    }
}
