/*
 * Reads values from an Orcamento and clears parts of it through an InvokeContext built over the
 * entity, which passes lambdas to its underlying dynamic object. Each method opens its own context
 * in a using block, makes one or two reads or calls, and disposes the context before returning.
 * Getters return strings. Removers clear a nested object's properties or call its Remover.
 */
using System;
using GalraRo.Regras.Venda.Orcamento;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Entidades.Venda;
using GalraRo.Core;
using GalraRo.Comum;
using GalraRo.Spring.Data;
using System.Linq;
using GalraRo.Integracao.Fenix;
using System.Numerics;

namespace GalraRo.Venda.Regras.Orcamento
{
    public partial class OrcamentoRules : IOrcamentoRules
    {
        public string ObterDAV(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (var usingContext = new InvokeContext(orcamento))
            {
                new Entidades.Venda.Orcamento.Orcamento(usingContext.DynamicInstance);
                bool temOrcamento = usingContext.Call(x => x.VerificarSeUtilizaDav());
                // ObterNumeroDav is only called when VerificarSeUtilizaDav returns true; otherwise
                // an empty string is returned.
                string num = temOrcamento ? usingContext.Call(x => x.ObterNumeroDav()) : string.Empty;
                return num;
            }
        }

        public string ObterDescricaoTemporaria(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento)
        {
            using (var usingContext = new InvokeContext(orcamento))
            {
                // The item is found by calling Obter with the item's Index on the oItens
                // collection, and its oProduto supplies the description on the next line.
                dynamic item = usingContext.Read(x => x.Obter(itemOrcamento.Index), x => x.oItens);
                return Convert.ToString(usingContext.Call(x => x.ObterDescricao(), x => item.oProduto));
            }
        }

        public string ObterPedidoCompraCliente(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (var usingContext = new InvokeContext(orcamento))
            {
                var num = usingContext.Read(x => x.cNumeroPedidoCompraDoCliente);
                return num;
            }
        }

        public void RemoverAutorizado(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (var usingContext = new InvokeContext(orcamento))
            {
                // Only the properties of oClienteAutorizado are cleared; no Atualizar call
                // follows, unlike in RemoverCliente.
                usingContext.Call(x => x.LimparPropriedades(), x => x.oClienteAutorizado);
            }
        }

        public void RemoverCliente(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (var usingContext = new InvokeContext(orcamento))
            {
                usingContext.Call(x => x.LimparPropriedades(), x => x.oCliente);
                // Only this remover calls Atualizar on the entity, and it does so after clearing
                // oCliente while the context is still open.
                orcamento.Atualizar();
            }
        }

        public void RemoverFormaPagamento(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (var usingContext = new InvokeContext(orcamento))
            {
                // Both oFormaDePagamento and oTipoDeDocumento under oParcelamento are cleared, one
                // after the other.
                usingContext.Call(x => x.LimparPropriedades(), x => x.oParcelamento.oFormaDePagamento);
                usingContext.Call(y => y.LimparPropriedades(), x => x.oParcelamento.oTipoDeDocumento);
            }
        }

        public void RemoverIndicador(Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (var usingContext = new InvokeContext(orcamento))
            {
                // oIndicador is removed with its Remover method instead of having its properties
                // cleared.
                usingContext.Call(x => x.Remover(), x => x.oIndicador);
            }
        }
    }
}
