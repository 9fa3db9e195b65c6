/*
 * Runs budget operations against a dynamic business object reached through InvokeContext, either
 * created fresh from the current FenixSession or taken from an existing Orcamento entity. Each
 * method calls members on that instance or on one of its sub-objects, rebuilds or reloads domain
 * entities through their repositories, then raises any user message or error the context
 * collected. New and duplicated budgets are stored in the context's session instances, keyed by
 * IdentificadorOrcamento.
 */
using Microsoft.CSharp;
using System.Collections.Generic;
using GalraRo.Integracao.Fenix;
using GalraRo.Comum.Contratos;
using GalraRo.Orcamento.Dominio.Entidades;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.MotorRegras;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Core;
using System;

namespace GalraRo.Orcamento.Dominio.Regras.Fenix
{
    public partial class OrcamentoRules : IOrcamentoRules
    {

        /// <summary>
        /// Class name passed to InvokeContext whenever a budget starts from the session rather than
        /// from an existing entity.
        /// </summary>
        private const string OrcamentoClasse = "OrcamentoVenda";

        public Entidades.Orcamento.Orcamento IniciarOrcamento(int oidFilial, string codigoVendedor)
        {
            var context = new InvokeContext(FenixSession.GetCurrent(), OrcamentoClasse, false);

            dynamic dynamicInstance = context.DynamicInstance;
            var orcamento = new Entidades.Orcamento.Orcamento(dynamicInstance);

            // The entity is loaded before basic parameters and totals are applied, so both of
            // those steps work on the loaded data.
            Entidades.Orcamento.Orcamento.Repository.CarregarOrcamento(orcamento);
            AdicionarParametrosBasicos(orcamento, oidFilial, codigoVendedor);
            AtualizarTotaisOrcamento(orcamento);

            context.Context.AdicionarInstanciaSessao((string)orcamento.IdentificadorOrcamento, orcamento);

            return orcamento;
        }

        public string Duplicar(int numero, string codigoVendedor)
        {
            var context = new InvokeContext(FenixSession.GetCurrent(), OrcamentoClasse, false);

            // The second lambda picks the oVendedor sub-object as target, so the seller is set on
            // it before the import runs.
            context.Call(i => i.DefinirValor(codigoVendedor), i => i.oVendedor);
            context.Call(i => i.ImportarOrcamento(numero));

            dynamic dynamicInstance = context.DynamicInstance;
            var orcamento = new Entidades.Orcamento.Orcamento(dynamicInstance);

            Entidades.Orcamento.Orcamento.Repository.CarregarOrcamento(orcamento);

            // Both checks run after the repository load. A user message wins and is raised as
            // DomainLayerException; other errors become a plain Exception.
            if (context.HasUserMessage) throw new Core.Exceptions.DomainLayerException(context.GetUserMessage());
            if (context.HasErrors) throw new Exception(context.GetErrors());

            context.Context.AdicionarInstanciaSessao((string)orcamento.IdentificadorOrcamento, orcamento);

            return orcamento.IdentificadorOrcamento;
        }

        public LoteProduto ReservarLote(Entidades.Orcamento.Orcamento orcamento, LoteProdutoContract lote)
        {
            using (var context = new InvokeContext(orcamento))
            {
                // The reservation runs on the oControleLote sub-object; the lot is then read back
                // through its repository so the caller gets its state after the call.
                context.Call(i => i.ReservarLote(lote.CodigoObjetoItemOrcamento, lote.Codigo, lote.QuantidadeReservar), i => i.oControleLote);

                var loteProduto = LoteProduto.Repository.ObterLoteProduto(orcamento, lote.CodigoObjetoItemOrcamento, lote.Codigo);

                context.ThrowUserMessageIfExists<LoteProdutoContract>(loteProduto);
                context.ThrowErrorsIfExists();

                return loteProduto;
            }
        }

        public void RemoverCliente(Entidades.Orcamento.Orcamento orcamento)
        {
            using (var context = new InvokeContext(orcamento))
            {
                context.Call(i => i.LimparPropriedades(), i => i.oCliente);

                orcamento.Atualizar();

                // A user message is raised before errors, matching the order used by the other
                // methods.
                context.ThrowUserMessageIfExists();
                context.ThrowErrorsIfExists();
            }
        }

        public void AtualizarEnderecos(Entidades.Orcamento.Orcamento orcamento)
        {
            using (var context = new InvokeContext(orcamento))
            {
                context.Call(i => i.Atualizar(), i => i.oEndereco);

                context.ThrowUserMessageIfExists();
                context.ThrowErrorsIfExists();
            }
        }

        public void AdicionarItens(Entidades.Orcamento.Orcamento orcamento, IList<GalraRo.Orcamento.Comum.Contratos.ProdutoContract> produtos)
        {
            foreach (GalraRo.Orcamento.Comum.Contratos.ProdutoContract produto in produtos)
            {
                // A null entry ends the whole method, not just that entry: for [A, null, B] only A
                // is added.
                if (produto == null)
                {
                    return;
                }

                // A product with no paint colour goes through the plain item path with false; any
                // colour routes it to the paint item path.
                var itemOrcamento = produto.CorTinta == null ? 
                    AdicionarItem(orcamento, produto, false) : 
                    AdicionarItemTinta(orcamento, produto);

                // Index is the item count read after the helper returns, not before.
                itemOrcamento.Index = orcamento.ItensOrcamento.Count;

                // The environment is set only when one is given, so null or empty leaves the
                // item's value as it is.
                if (!String.IsNullOrEmpty(produto.Ambiente))
                {
                    itemOrcamento.AtualizarAmbiente(produto.Ambiente);
                }
            }
        }

        public string ObterDAV(Entidades.Orcamento.Orcamento orcamento)
        {
            using (var context = new InvokeContext(orcamento))
            {
                dynamic dynamicInstance = context.DynamicInstance;
                new Entidades.Orcamento.Orcamento(dynamicInstance);
                // The DAV number is requested only when the instance reports that it uses DAV;
                // otherwise the result is an empty string.
                bool result = context.Call(i => i.VerificarSeUtilizaDav());

                if (result == true)
                {
                    dynamic dav = context.Call(i => i.ObterNumeroDav());
                    return dav;
                }

                return string.Empty;
            }
        }

        public string ObterPedidoCompraCliente(Entidades.Orcamento.Orcamento orcamento)
        {
            using (var context = new InvokeContext(orcamento))
            {
                // The field is read directly rather than through a method call, and the dynamic
                // value is converted to string on return.
                dynamic pedido = context.Read(i => i.cNumeroPedidoCompraDoCliente);
                return pedido;
            }
        }

    }
}
