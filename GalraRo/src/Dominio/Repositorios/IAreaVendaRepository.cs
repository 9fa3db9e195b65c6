/*
 * Sales-area repository built on IRepositoryBase that adds a lookup by product code and sales-area
 * code.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Dominio.Entidades;

namespace GalraRo.Dominio.Repositorios
{
    [ObjectMapAttribute("AreaVendaRepository")]
    public interface IAreaVendaRepository : IRepositoryBase<AreaVenda>
    {
        AreaVenda Obter(string codigoProduto, int codigoAreaVenda);
    }
}
