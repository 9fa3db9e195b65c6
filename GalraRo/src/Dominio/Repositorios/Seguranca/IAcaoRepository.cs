/*
 * Declares the repository contract for Acao, extending IRepositoryBase<Acao> with two Listar
 * overloads and an Obter lookup by integer code.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Dominio.Entidades.Seguranca;
using System.Collections.Generic;

namespace GalraRo.Dominio.Repositorios.Seguranca
{
    [ObjectMap("AcaoRepository")]
    public interface IAcaoRepository : IRepositoryBase<Acao>
    {
        IList<Acao> Listar();

        /// <summary>
        /// Overload of Listar filtered by an integer codigoFuncionalidade.
        /// </summary>
        IList<Acao> Listar(int codigoFuncionalidade);

        Acao Obter(int codigo);
    }
}
