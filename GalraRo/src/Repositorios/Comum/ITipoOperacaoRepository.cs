/*
 * Repository contract for TipoOperacao entities, adding a Listar that takes a hierarquia string
 * and returns an IList.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Comum;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Comum
{
    [ObjectMap("TipoOperacaoRepository")]
    public interface ITipoOperacaoRepository : IRepositoryBase<TipoOperacao>
    {
        IList<TipoOperacao> Listar(string hierarquia);
    }
}
