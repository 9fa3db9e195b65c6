/*
 * Repository contract for LotePromocao entities, adding a lookup by product code and internal lot
 * code, both strings.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Produto.Lote;

namespace GalraRo.Repositorios.Produto.Lote
{
    [ObjectMap("LotePromocaoRepository")]
    public interface ILotePromocaoRepository : IRepositoryBase<LotePromocao>
    {
        LotePromocao Obter(string codigoProduto, string loteInterno);
    }
}
