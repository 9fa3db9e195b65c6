/*
 * Declares the UsuarioFuncionalidadeAcao repository contract over
 * IRepositoryBase<UsuarioFuncionalidadeAcao>, with a Listar and an Obter lookup.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Dominio.Entidades.Seguranca;
using System.Collections.Generic;

namespace GalraRo.Dominio.Repositorios.Seguranca
{
    [ObjectMap("UsuarioFuncionalidadeAcaoRepository")]
    public interface IUsuarioFuncionalidadeAcaoRepository : IRepositoryBase<UsuarioFuncionalidadeAcao>
    {
        IList<UsuarioFuncionalidadeAcao> Listar(int codigoUsuario);

        /// <summary>
        /// Obter takes all three integer codes, while Listar above takes only codigoUsuario.
        /// </summary>
        UsuarioFuncionalidadeAcao Obter(int codigoUsuario, int codigoFuncionalidade, int codigoAcao);
    }
}
