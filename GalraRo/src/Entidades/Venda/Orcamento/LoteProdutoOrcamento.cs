/*
 * Extends LoteProduto with a static ILoteProdutoOrcamentoRepository, fetched from ObjectFactory on
 * first access and shared by every instance afterward.
 */
using GalraRo.Entidades.Produto.Lote;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring;

namespace GalraRo.Entidades.Venda.Orcamento
{
    public class LoteProdutoOrcamento : LoteProduto
    {
        private static ILoteProdutoOrcamentoRepository _repository;

        public static ILoteProdutoOrcamentoRepository Repository
        {
            get { return _repository ?? (_repository = ObjectFactory.GetObject<ILoteProdutoOrcamentoRepository>()); }
        }
    }
}
