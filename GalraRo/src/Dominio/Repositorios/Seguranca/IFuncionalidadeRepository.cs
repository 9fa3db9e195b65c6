/*
 * Declares the Funcionalidade repository contract over IRepositoryBase<Funcionalidade>, adding
 * Obter by integer code and ListarPorModulo, which takes a module name string.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Dominio.Entidades.Seguranca;
using System.Collections.Generic;

namespace GalraRo.Dominio.Repositorios.Seguranca
{
    [ObjectMap("FuncionalidadeRepository")]
    public interface IFuncionalidadeRepository : IRepositoryBase<Funcionalidade>
    {
        Funcionalidade Obter(int codigo);

        IList<Funcionalidade> ListarPorModulo(string nomeModulo);
    }
}
