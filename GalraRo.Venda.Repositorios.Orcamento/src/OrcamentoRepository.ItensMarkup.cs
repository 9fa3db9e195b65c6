/*
 * Reads indicador, item and markup data for a given Orcamento, each method opening its own
 * InvokeContext on that Orcamento and disposing it before returning. The item lookups set each
 * returned ItemOrcamento's Orcamento back to the instance passed in. ObterMarkup turns any errors
 * recorded on the context into an exception instead of returning a result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Core;
using GalraRo.Entidades.Cliente;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Financeiro;
using GalraRo.Entidades.Venda;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Repositorios.Venda.Orcamento;


namespace GalraRo.Venda.Repositorios.Orcamento
{
    public partial class OrcamentoRepository : RepositoryBase, IOrcamentoRepository
    {
        public IndicadorOrcamento ObterIndicador(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento, int codigoIndicador)
        {
            using (var c = new InvokeContext(orcamento, true))
            {
                // Only this first read receives the indicador code. The later reads pass no code
                // and run on the same context right after it.
                var oIndicador = new IndicadorOrcamento { Codigo = codigoIndicador, Nome = c.Read(i => i.oIndicador.ObterNome(codigoIndicador)) };
                oIndicador.BaseCalculoComissao = c.Read(i => i.oIndicador.ObterBaseCalculoComissao());
                oIndicador.ValorComissao = c.Read(i => i.oIndicador.ObterValorComissao());
                // Only the exact string "1" yields true; any other returned value yields false.
                oIndicador.EnderecoFaturamentoIndicador = c.Read(i => i.oIndicador.ObterTipoEnderecoFaturamento() == "1");
                oIndicador.LiberarPagamentoComissaoCaixa = c.Read(i => i.oIndicador.ObterPagarComissaoNoCaixa());
                return oIndicador;
            }
        }

        public ItemOrcamento ObterItemOrcamentoPorIdItemObjeto(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento, int idItemObjeto)
        {
            using (var c = new InvokeContext(orcamento, true))
            {
                var produtos = c.List<ItemOrcamento>((o, ctx) => o.ObterListaItens(false, idItemObjeto), i => i.oItens, false);
                // Null-conditional access yields null when the list result or its Entities is null
                // or empty. If several items match the id, only the first is used.
                var itemOrcamento = produtos?.Entities?.FirstOrDefault();
                if (itemOrcamento != null)
                    itemOrcamento.Orcamento = orcamento;
                return itemOrcamento;
            }
        }

        public IList<ItemOrcamento> ObterItensOrcamento(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (var c = new InvokeContext(orcamento, true))
            {
                var produtos = c.List<ItemOrcamento>((o, ctx) => o.ObterListaItens(false), i => i.oItens, false);
                if (produtos?.Entities != null && produtos.Entities.Any())
                {
                    foreach (ItemOrcamento itemOrcamento in produtos.Entities)
                        itemOrcamento.Orcamento = orcamento;
                }
                // Returns null when the list result or its Entities is null, and an empty list
                // when Entities is empty.
                return produtos?.Entities?.ToList();
            }
        }

        public Markup ObterMarkup(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento, string senha)
        {
            using (var c = new InvokeContext(orcamento, true))
            {
                Func<dynamic, FenixContext, string> metodo = (o, ctx) => o.ObterMarkup(senha);
                var resultado = c.Execute<Markup>(metodo, true, true);
                // Errors are checked after the call, so callers never receive a Markup while the
                // context holds errors.
                if (c.HasErrors)
                    throw new Exception(c.GetErrors());
                return resultado;
            }
        }
    }
}
