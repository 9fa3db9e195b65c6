/*
 * Reads the lot entries of a budget item through a Fenix InvokeContext opened on the budget, all
 * routed to its oControleLote object. It lists the entries, picks a single lot from that list, or
 * returns the quantity already reserved for an item. ObterLoteProduto is built on Listar, so both
 * go through the same ObterListaLancamentoDeLote call.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Comum.Contratos;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Venda.Contratos.Orcamento.Produto;
using GalraRo.Entidades.Produto.Lote;

namespace GalraRo.Venda.Repositorios.Orcamento
{
	public class LoteProdutoOrcamentoRepository : ILoteProdutoOrcamentoRepository
	{

        #region Implementação dos Métodos

        public PageMessage<LoteProdutoOrcamento> Listar(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento, FiltrosListarLotesProdutoContract filtros)
        {
            using (var invoke = new InvokeContext(orcamento))
            {
                // Unlike IndicadorRepository.Listar, no page size or page number is given here,
                // only the item code taken from the filters.
                return invoke.List<LoteProdutoOrcamento>((o, c) => o.ObterListaLancamentoDeLote(filtros.CodigoObjetoItemOrcamento),
                                                         i => i.oControleLote,
                                                         true);
            }
        }

        public LoteProdutoOrcamento ObterLoteProduto(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento, int codigoObjetoItemOrcamento, int codigo)
        {
            // Only CodigoObjetoItemOrcamento is set, so every lot entry of the item is loaded and
            // then searched by codigo in memory. Null is returned when the list is null or empty,
            // or when nothing matches.
            PageMessage<LoteProdutoOrcamento> list = Listar(orcamento, new FiltrosListarLotesProdutoContract {
                CodigoObjetoItemOrcamento = codigoObjetoItemOrcamento
            });

            return list != null && list.Entities != null && list.Entities.Any() ? list.Entities.FirstOrDefault(l => l.Codigo == codigo) : null;
        }

        public double ObterQuantidadeReservada(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento, int codigoItemOrcamento)
        {
            using (var invoke = new InvokeContext(orcamento))
            {
                // A new context is opened for this call rather than reusing one from Listar, and
                // the reserved total is read from oControleLote for this item code.
                return invoke.Call((i) => i.ObterTotalJaReservado(codigoItemOrcamento), 
                                   (i) => i.oControleLote,
                                   true, false, null, true);
            }
        }

		#endregion

	}
}
