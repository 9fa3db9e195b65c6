/*
 * Branch lookups by numeric id or by string code, a full list, and the branch to prefer for a
 * given user. Vendedor uses the string-code overload.
 */
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Dominio.Entidades;

namespace GalraRo.Dominio.Repositorios
{
    [ObjectMapAttribute("FilialRepository")]
    public interface IFilialRepository
    {
        Filial ObterFilial(int oidFilial);

        Filial ObterFilial(string codigoFilial);

        IList<Filial> ListarFiliais();

        Filial ObterFilialPrioritariaUsuario(Usuario usuario);
    }
}
