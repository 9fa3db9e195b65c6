/*
 * Repository contract for Grid entities, adding a lookup by module and grid name.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Seguranca;

namespace GalraRo.Repositorios.Seguranca
{
    [ObjectMap("GridRepository")]
    public interface IGridRepository : IRepositoryBase<Grid>
    {
        Grid Obter(string modulo, string nomeGrid);
    }
}
