/*
 * Repository contract for security Acao entities, listed all or by functionality code, and fetched
 * by code or by functionality code plus sigla.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Seguranca;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Seguranca
{
    [ObjectMap("AcaoRepository")]
    public interface IAcaoRepository : IRepositoryBase<Acao>
    {
        IList<Acao> Listar();
        IList<Acao> Listar(int codigoFuncionalidade);
        Acao Obter(int codigo);
        Acao Obter(int codigoFuncionalidade, string sigla);
    }
}
