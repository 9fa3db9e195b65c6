/*
 * Repository contract for Motivo entities that adds a list query taking a nome string and
 * returning an IList.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Comum;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Comum
{
    [ObjectMap("MotivoRepository")]
    public interface IMotivoRepository : IRepositoryBase<Motivo>
    {
        IList<Motivo> ListarPorNome(string nome);
    }
}
