/*
 * Repository contract for SaidaLoteProduto entities, adding a list of lot exits for an invoice
 * code given as an int.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Produto.Lote;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Produto.Lote
{
    [ObjectMap("SaidaLoteProdutoRepository")]
    public interface ISaidaLoteProdutoRepository : IRepositoryBase<SaidaLoteProduto>
    {
        IList<SaidaLoteProduto> ListarPorNotaFiscal(int codigoNotaFiscal);
    }
}
