/*
 * Repository contract for a user's grid columns: list them by user and grid codes, or fetch one by
 * user and column codes.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Seguranca;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Seguranca
{
    [ObjectMap("UsuarioColunaGridRepository")]
    public interface IUsuarioColunaGridRepository : IRepositoryBase<UsuarioColunaGrid>
    {
        IList<UsuarioColunaGrid> ListarColunas(int codigoUsuario, int codigoGrid);
        UsuarioColunaGrid ObterColuna(int codigoUsuario, int codigoColuna);
    }
}
