/*
 * Repository contract for Funcionalidade entities, listed by module name and fetched by int code
 * or by sigla string.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Seguranca;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Seguranca
{
    [ObjectMap("FuncionalidadeRepository")]
    public interface IFuncionalidadeRepository : IRepositoryBase<Funcionalidade>
    {
        IList<Funcionalidade> ListarPorModulo(string nomeModulo);
        Funcionalidade Obter(int codigo);
        Funcionalidade Obter(string sigla);
    }
}
