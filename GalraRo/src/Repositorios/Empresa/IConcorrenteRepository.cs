/*
 * Contract, not built on IRepositoryBase, for Concorrente values: list them all, or get one by int
 * code or by name string.
 */
using GalraRo.Core;
using GalraRo.Entidades.Empresa;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Empresa
{
    [ObjectMap("ConcorrenteRepository")]
    public interface IConcorrenteRepository
    {
        IList<Concorrente> ListarConcorrentes();
        Concorrente Obter(int codigoConcorrente);
        Concorrente ObterConcorrentePorNome(string nomeConcorrente);
    }
}
