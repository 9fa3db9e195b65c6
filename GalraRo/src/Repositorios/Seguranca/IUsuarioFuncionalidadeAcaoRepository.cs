/*
 * Repository contract for user, functionality and action links: list those of a user code, or
 * fetch one by all three codes.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Seguranca;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Seguranca
{
    [ObjectMap("UsuarioFuncionalidadeAcaoRepository")]
    public interface IUsuarioFuncionalidadeAcaoRepository : IRepositoryBase<UsuarioFuncionalidadeAcao>
    {
        IList<UsuarioFuncionalidadeAcao> Listar(int codigoUsuario);
        UsuarioFuncionalidadeAcao Obter(int codigoUsuario, int codigoFuncionalidade, int codigoAcao);
    }
}
