/*
 * Adds professionals and sellers to a budget and edits a single budget item's purchase-order line
 * and environment, or the budget's client. Each method wraps the budget in its own InvokeContext
 * inside a using block, so the context is disposed when the method ends. Calls pass one delegate
 * with the operation and, in most methods, a second that picks the member it targets. Examples are
 * oProfissionalLista, oOutroVendedorLista, or an item read from oItens.
 */
using GalraRo.Venda.Contratos.Orcamento;
using System;
using GalraRo.Integracao.Fenix;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Core;
using GalraRo.Vendedor.Contratos;
using GalraRo.Vendedor;
using GalraRo.Entidades.Venda.Orcamento;

namespace GalraRo.Venda.Regras.Orcamento
{
    public partial class OrcamentoRules : GalraRo.Regras.Venda.Orcamento.IOrcamentoRules
    {
        #region [Métodos Públicos]

        public void AdicionarProfissionais(
          GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento,
          IList<ProfissionalContract> profissionais)
        {
            // A null or empty list returns before any InvokeContext is created, so nothing is sent
            // for it.
            if (profissionais == null || !profissionais.Any<ProfissionalContract>())
                return;
            using (GalraRo.Integracao.Fenix.InvokeContext invokeContext = new GalraRo.Integracao.Fenix.InvokeContext((GalraRo.Core.ObjectBase)orcamento))
            {
                // Each professional gets its own Call against oProfissionalLista, in list order.
                foreach (ProfissionalContract profissional in (IEnumerable<ProfissionalContract>)profissionais)
                {
                    // The Externo flag chooses between AdicionarExterno and AdicionarInterno, and
                    // both receive the same Codigo.
                    if (profissional.Externo)
                        invokeContext.Call((Func<dynamic, dynamic>)(i => (object)i.AdicionarExterno(profissional.Codigo)), (Func<dynamic, dynamic>)(i => i.oProfissionalLista));
                    else
                        invokeContext.Call((Func<dynamic, dynamic>)(i => (object)i.AdicionarInterno(profissional.Codigo)), (Func<dynamic, dynamic>)(i => i.oProfissionalLista));
                }
            }
        }

        public void AdicionarVendedores(
          GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento,
          IList<VendedorContract> vendedores,
          string senhaVendedor)
        {
            // A null or empty list leaves the budget untouched; senhaVendedor is not checked here.
            if (vendedores == null || !vendedores.Any<VendedorContract>())
                return;
            using (GalraRo.Integracao.Fenix.InvokeContext invokeContext = new GalraRo.Integracao.Fenix.InvokeContext((GalraRo.Core.ObjectBase)orcamento))
            {
                foreach (VendedorContract vendedor in (IEnumerable<VendedorContract>)vendedores)
                {
                    // The lambda captures this per-iteration local, and every seller is added with
                    // the same senhaVendedor.
                    VendedorContract outroVendedor = vendedor;
                    invokeContext.Call((Func<dynamic, dynamic>)(i => (object)i.Adicionar(outroVendedor.CodigoVendedor, senhaVendedor)), (Func<dynamic, dynamic>)(i => i.oOutroVendedorLista));
                }
            }
        }

        public void AlterarPedidoCompraCliente(
          GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento,
          ItemOrcamento itemOrcamento,
          string pedidoCompraCliente)
        {
            using (GalraRo.Integracao.Fenix.InvokeContext invokeContext = new GalraRo.Integracao.Fenix.InvokeContext((GalraRo.Core.ObjectBase)orcamento))
            {
                dynamic oldValue = new
                {

                };
                // Reads the item at itemOrcamento.Index from oItens; the following Call then
                // targets that read object through the second delegate.
                oldValue = invokeContext.Read((Func<dynamic, dynamic>)(i => i.Obter(itemOrcamento.Index)), (Func<dynamic, dynamic>)(i => i.oItens));
                invokeContext.Call((Func<dynamic, dynamic>)(i => (object)(i.nLinhaOrdemCompraCliente = !string.IsNullOrEmpty(pedidoCompraCliente) ? pedidoCompraCliente.ToDouble() : 0.0)), (Func<dynamic, dynamic>)(i => (object)oldValue));
            }
        }

        public void AtualizaClienteOrcamento(
          GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento,
          int codigoCliente,
          string senha = null,
          string senhaVendedorRelacionado = null)
        {

            using (GalraRo.Integracao.Fenix.InvokeContext invokeContext = new GalraRo.Integracao.Fenix.InvokeContext((GalraRo.Core.ObjectBase)orcamento))
            {
                // Sends codigoCliente and both optional passwords, which default to null, to
                // DefinirCliente; the remaining positional arguments are passed as given.
                invokeContext.Call((Func<dynamic, dynamic>)(i => (object)i.DefinirCliente(codigoCliente, senha, senhaVendedorRelacionado)), true, false, null, true);
                // Atualizar runs after DefinirCliente and while the context is still open, so it
                // sees the new client.
                orcamento.Atualizar();
            }
        }

        public void AtualizarAmbiente(
          GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento,
          ItemOrcamento itemOrcamento,
          string ambiente)
        {
            using (GalraRo.Integracao.Fenix.InvokeContext invokeContext = new GalraRo.Integracao.Fenix.InvokeContext((GalraRo.Core.ObjectBase)orcamento))
            {
                dynamic oldValue = new
                {

                };
                oldValue = invokeContext.Read((Func<dynamic, dynamic>)(i => i.Obter(itemOrcamento.Index)), (Func<dynamic, dynamic>)(i => i.oItens), true);
                // Clears the item's IdentificadorErro before the ambiente write, so any earlier
                // error marker is cleared before cAmbiente is set.
                itemOrcamento.IdentificadorErro = string.Empty;
                // Unlike the other edits, this assignment goes through CallWithouException rather
                // than Call.
                invokeContext.CallWithouException((Func<dynamic, dynamic>)(i => (object)(i.cAmbiente = ambiente)), (Func<dynamic, dynamic>)(i => (object)oldValue));
            }
        }

        #endregion
    }
}
