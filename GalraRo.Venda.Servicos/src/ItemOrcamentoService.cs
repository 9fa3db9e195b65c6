/*
 * Loads a budget's items and returns them as a contract with a total weight and a count of
 * distinct products, throwing RegisterNotFoundException when the budget has no items.
 */
using GalraRo.Core;
using GalraRo.Core.Exceptions;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Venda.Contratos.Orcamento;
using System.Linq;

namespace GalraRo.Venda.Servicos
{
    public class ItemOrcamentoService : IItemOrcamentoService
    {
        public ListarItensOrcamentoContract ListarItensOrcamento(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);

            var itens = orcamento.ListarItens();

            if (itens == null || !(itens.Any()))
                throw new RegisterNotFoundException();

            // Weight counts each product code once, taking the first line for that code: lines
            // A(2), A(3), B(5) give a weight of 7 and a QuantidadeItens of 2.
            return new ListarItensOrcamentoContract
            {
                Itens = itens.TransformList<ItemOrcamentoContract>(),
                PesoTotal = itens.GroupBy(i => i.CodigoProduto).Select(i => i.First()).Sum(i => i.Peso),
                QuantidadeItens = itens.GroupBy(i => i.CodigoProduto).Count()
            };
        }
    }
}
