/*
 * Reads product lots for a quote: a filtered PageMessage list, one lot found by quote, item object
 * code and lot code, and the quantity reserved for a quote item, returned as a double.
 */
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;

namespace GalraRo.Orcamento.Dominio.Repositorios
{
    [ObjectMap("LoteProdutoRepository")]
    public interface ILoteProdutoRepository
    {
        #region Métodos Gerais

        PageMessage<Entidades.LoteProduto> Listar(Entidades.Orcamento.Orcamento orcamento, FiltrosListarLotesProdutoContract filtros);

        /// <summary>
        /// This method names its item argument codigoObjetoItemOrcamento, while
        /// ObterQuantidadeReservada takes codigoItemOrcamento; the contract does not say whether
        /// the two hold the same value.
        /// </summary>
        Entidades.LoteProduto ObterLoteProduto(Entidades.Orcamento.Orcamento orcamento, int codigoObjetoItemOrcamento, int codigo);

        double ObterQuantidadeReservada(Entidades.Orcamento.Orcamento orcamento, int codigoItemOrcamento);

        #endregion
    }
}
