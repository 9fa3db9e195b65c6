/*
 * Loads sales quotes through the Fenix integration layer. A quote is fetched either from the
 * current session by identifier, or by number through a remote call. The by-number path wraps the
 * remote instance in an entity, refills it via CarregarOrcamento, stores it in the session and
 * only then raises pending user messages or errors. Addresses and payment forms are read through
 * further calls on the quote's own dynamic instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Dominio.Entidades;
using GalraRo.Integracao.Fenix;
using GalraRo.Orcamento.Comum.Contratos;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    public partial class OrcamentoRepository : RepositoryBase, Repositorios.IOrcamentoRepository
    {
        /// <summary>
        /// Remote class name used to create the invoke context when a quote is looked up by number.
        /// </summary>
        private const string OrcamentoClasse = "OrcamentoVenda";
        private const string ConsultarHistoricoOrcamentoClasse = "ctrClassConsultarHistoricoOrcamento";
        private const string ConsultarOrcamentoListaClasse = "ctrClassPesquisarPedidos";
        private const string TipoDeDocumentoClasse = "TipoDeDocumento";

        public Dominio.Entidades.Orcamento.Orcamento Obter(string identificadorOrcamento)
        {
            var context = FenixSession.GetCurrent();

            // Callers need an active Fenix session; without one a generic Exception is thrown
            // instead of returning null.
            if (context == null)
            {
                throw new Exception("Não foi possível obter a sessão.");
            }

            return context.ObterInstanciaSessao<Dominio.Entidades.Orcamento.Orcamento>(identificadorOrcamento);
        }

        public Dominio.Entidades.Orcamento.Orcamento Obter(int numeroOrcamento, bool somenteLeitura, string senhaVendedor = null)
        {
            var call = new InvokeContext(FenixSession.GetCurrent(), OrcamentoClasse, false);

            call.Call(instance =>
                {
                    // Read-only lookups go through BuscarSomenteLeitura and ignore senhaVendedor;
                    // otherwise Buscar receives the password, which defaults to null.
                    return somenteLeitura ? instance.BuscarSomenteLeitura(numeroOrcamento) : instance.Buscar(numeroOrcamento, senhaVendedor);
                }, true, false, null
            );

            // The entity wraps the dynamic instance returned by the call and is filled in place by
            // CarregarOrcamento before being stored.
            var orcamento = new Dominio.Entidades.Orcamento.Orcamento(call.DynamicInstance);
            CarregarOrcamento(orcamento);

            // The quote is added to the session before the user-message and error checks, so it
            // stays registered even when one of them throws.
            call.Context.AdicionarInstanciaSessao(orcamento.IdentificadorOrcamento, orcamento);
            call.ThrowUserMessageIfExists<OrcamentoContract>(orcamento);
            call.ThrowErrorsIfExists();

            // The result is read back from the session by identifier, so the caller gets whatever
            // the session holds under that key.
            return call.Context.ObterInstanciaSessao<Dominio.Entidades.Orcamento.Orcamento>(orcamento.IdentificadorOrcamento);
        }

        public void CarregarOrcamento(Dominio.Entidades.Orcamento.Orcamento orcamento)
        {
            using (var call = new InvokeContext(orcamento, true))
            {
                // ObterOrcamento returns a separate entity; its values are copied field by field
                // below so the caller's object keeps its identity.
                var orcamentoCarregado = call.Execute<Dominio.Entidades.Orcamento.Orcamento>((o, c) => o.ObterOrcamento(), true, true);

                orcamento.IdObjeto = orcamentoCarregado.IdObjeto;
                orcamento.Numero = orcamentoCarregado.Numero;
                orcamento.CodigoDAV = orcamentoCarregado.CodigoDAV;
                orcamento.SomenteLeitura = orcamentoCarregado.SomenteLeitura;
                orcamento.TipoOperacaoDescricao = orcamentoCarregado.TipoOperacaoDescricao;
                orcamento.Situacao = orcamentoCarregado.Situacao;
                orcamento.DescricaoSituacao = orcamentoCarregado.DescricaoSituacao;
                orcamento.DataPrevisaoEntrega = orcamentoCarregado.DataPrevisaoEntrega;
                orcamento.DataMarcadaEntrega = orcamentoCarregado.DataMarcadaEntrega;
                orcamento.TurnoEntrega = orcamentoCarregado.TurnoEntrega;
                orcamento.EntregaPosterior = orcamentoCarregado.EntregaPosterior;
                orcamento.FinalidadeVenda = orcamentoCarregado.FinalidadeVenda;
                orcamento.DataValidade = orcamentoCarregado.DataValidade;
                orcamento.PedidoCompraCliente = orcamentoCarregado.PedidoCompraCliente;
                orcamento.CodigoFormaPagamento = orcamentoCarregado.CodigoFormaPagamento;
                orcamento.CodigoTipoDocumento = orcamentoCarregado.CodigoTipoDocumento;
                orcamento.Indicador = orcamentoCarregado.Indicador;
                orcamento.Vendedor = orcamentoCarregado.Vendedor;
                orcamento.RequisitarFinalidadeVenda = orcamentoCarregado.RequisitarFinalidadeVenda;
                // Addresses are loaded after the scalar fields, and totals are recomputed last so
                // they reflect the copied data.
                orcamento.Enderecos = this.ListarEnderecosOrcamento(orcamento);
                orcamento.AtualizarTotais();
            }
        }

        public IList<Dominio.Entidades.Orcamento.EnderecoOrcamento> ListarEnderecosOrcamento(Dominio.Entidades.Orcamento.Orcamento orcamento)
        {
            using (var call = new InvokeContext(orcamento))
            {
                // When the client's OID reads below 8, null is returned instead of a list; the
                // null-conditional chain also yields null if the listing or its Entities is null.
                if (call.Read(i => i.ObterOID(), i => i.oCliente) < 8) return null;
                return call.List<Dominio.Entidades.Orcamento.EnderecoOrcamento>((i, c) => i.ObterListaEndereco(),
                    i => i.oEndereco, false)?.Entities?.ToList();
            }
        }

        public IList<FormaPagamento> ListarFormasPagamento(Dominio.Entidades.Orcamento.Orcamento orcamento)
        {
            using (var call = new InvokeContext(orcamento, true))
            {
                // Walks from the quote to its installment plan's payment form and asks it for the
                // list; it runs against the quote's dynamic instance.
                Func<dynamic, FenixContext, string> func = (o, c) =>
                    o
                        .oParcelamento
                        .oFormaDePagamento
                        .BuscarLista();

                return call.Execute<List<FormaPagamento>>(func, orcamento.DynamicInstance);
            }
        }
    }
}
