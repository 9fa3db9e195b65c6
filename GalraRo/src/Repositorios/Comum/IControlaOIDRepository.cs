/*
 * Repository contract for ControlaOID entities whose single added call, ObterNovoOID, returns a
 * new int OID.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Comum;

namespace GalraRo.Repositorios.Comum
{
    [ObjectMap("ControlaOIDRepository")]
    public interface IControlaOIDRepository : IRepositoryBase<ControlaOID>
    {
        int ObterNovoOID();
    }
}
