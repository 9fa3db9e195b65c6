/*
 * Contract for Filial lookups: by int OID or string code, the priority branch of a Usuario, and
 * lists of all branches or of distribution centres.
 */
using GalraRo.Core;
using GalraRo.Entidades.Empresa;
using GalraRo.Entidades.Seguranca;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Empresa
{
    [ObjectMap("FilialRepository")]
    public interface IFilialRepository
    {
        Filial ObterFilial(int oidFilial);
        Filial ObterFilial(string codigoFilial);
        Filial ObterFilialPrioritariaUsuario(Usuario usuario);
        /// <summary>
        /// The parameter is a List&lt;int&gt;, not an IList, so callers must pass that concrete
        /// type.
        /// </summary>
        IList<Filial> ListarCentrosDistribuicao(List<int> filiaisAutorizadas);
        IList<Filial> ListarFiliais();
    }
}
