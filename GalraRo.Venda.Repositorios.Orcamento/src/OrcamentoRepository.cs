/*
 * Loads a sales quote and its payment data by opening an InvokeContext over the quote, running a
 * lambda against a dynamic object and turning the result into typed entities. CarregarOrcamento
 * reloads the quote and copies each field onto the caller's own instance, then recomputes totals.
 * CarregarFormaPagamento sets the payment-form and document-type codes from ObterFormaPagamento.
 * The two list methods fetch the grace periods of one installment and the quote's bearer accounts
 * through objects reached from the quote's dynamic instance.
 */
using System;
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Entidades.Financeiro;
using GalraRo.Entidades.Financeiro.Parcelamento;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Repositorios.Venda.Orcamento;

namespace GalraRo.Venda.Repositorios.Orcamento
{
    public partial class OrcamentoRepository : RepositoryBase, IOrcamentoRepository
    {
        private const string OrcamentoClasse = "OrcamentoVenda";
        private const string ConsultarHistoricoOrcamentoClasse = "ctrClassConsultarHistoricoOrcamento";
        private const string ConsultarOrcamentoListaClasse = "ctrClassPesquisarPedidos";
        private const string TipoDeDocumentoClasse = "TipoDeDocumento";

        public void CarregarFormaPagamento(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            FormaPagamento formaPagamento = ObterFormaPagamento(orcamento);
            // With no payment form found, the quote keeps whatever payment and document-type codes
            // it already had.
            if (formaPagamento == null)
            {
                return;
            }

            orcamento.CodigoFormaPagamento = formaPagamento.Codigo;
            orcamento.CodigoTipoDocumento = formaPagamento.CodigoTipoDocumento;
        }

        public void CarregarOrcamento(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (InvokeContext invokeContext = new InvokeContext(orcamento, true))
            {
                GalraRo.Entidades.Venda.Orcamento.Orcamento novo = invokeContext.Execute<GalraRo.Entidades.Venda.Orcamento.Orcamento>((o, c) =>
                {
                    return o.ObterOrcamento();
                }, true, true);

                // Values are copied onto the caller's object instead of replacing it, so every
                // holder of this reference sees the reloaded data.
                orcamento.IdObjeto = novo.IdObjeto;
                orcamento.Numero = novo.Numero;
                orcamento.CodigoDAV = novo.CodigoDAV;
                orcamento.SomenteLeitura = novo.SomenteLeitura;
                orcamento.TipoOperacao = novo.TipoOperacao;
                orcamento.TipoOperacaoDescricao = novo.TipoOperacaoDescricao;
                orcamento.Situacao = novo.Situacao;
                orcamento.DescricaoSituacao = novo.DescricaoSituacao;
                orcamento.DataPrevisaoEntrega = novo.DataPrevisaoEntrega;
                orcamento.DataMarcadaEntrega = novo.DataMarcadaEntrega;
                orcamento.TurnoEntrega = novo.TurnoEntrega;
                orcamento.EntregaPosterior = novo.EntregaPosterior;
                orcamento.FinalidadeVenda = novo.FinalidadeVenda;
                orcamento.DataValidade = novo.DataValidade;
                orcamento.PedidoCompraCliente = novo.PedidoCompraCliente;
                orcamento.CodigoFormaPagamento = novo.CodigoFormaPagamento;
                orcamento.CodigoTipoDocumento = novo.CodigoTipoDocumento;
                orcamento.Indicador = novo.Indicador;
                orcamento.Vendedor = novo.Vendedor;
                orcamento.Filial = novo.Filial;
                orcamento.RequisitarFinalidadeVenda = novo.RequisitarFinalidadeVenda;
                orcamento.ObservacaoNF = novo.ObservacaoNF;
                orcamento.ObservacaoOrcamento = novo.ObservacaoOrcamento;
                orcamento.EnderecoEntrega = novo.EnderecoEntrega;
                orcamento.EnderecoCobranca = novo.EnderecoCobranca;
                orcamento.EnderecoFaturamento = novo.EnderecoFaturamento;
                orcamento.DataAtualizacao = novo.DataAtualizacao;
                orcamento.UsarObservacaoTextoLivreNF = novo.UsarObservacaoTextoLivreNF;
                // This call runs after IdObjeto, Numero and the other identity fields above have
                // been copied, so it receives the quote with its reloaded values.
                orcamento.Enderecos = ListarEnderecosOrcamento(orcamento);
                orcamento.UtilizaPlanoPagamento = novo.UtilizaPlanoPagamento;

                // Totals are recomputed last, once every field has been refreshed.
                orcamento.AtualizarTotais();
            }
        }

        public IList<CarenciaParcelaPlanoPagamento> ListarCarenciasParcelaPlanoPagamento(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento, int codigoParcela)
        {
            using (InvokeContext invokeContext = new InvokeContext(orcamento, true))
            {
                // The lambda runs against the object passed as the second argument to List below,
                // not against the quote itself.
                Func<dynamic, FenixContext, string> Selecionar = (o, c) =>
                {
                    // The filter is cleared first, so filters left on the same object by earlier
                    // searches do not narrow this query to other installments.
                    o.LimparFiltro();
                    o.AdicionarFiltro(o.oEnum.ENum_ParcelaPlano(), codigoParcela);
                    return o.BuscarLista();
                };

                // The search runs on the grace-period object reached through the quote's dynamic
                // instance, oParcelamento.oControlePlanodePagamento.oCarenciaParcela.
                var retorno = invokeContext.List<CarenciaParcelaPlanoPagamento>(Selecionar, ((dynamic)orcamento.DynamicInstance).oParcelamento.oControlePlanodePagamento.oCarenciaParcela);

                // Returns null rather than an empty list when List gives no result, so callers
                // must check for null.
                return retorno != null ? retorno.Entities : null;
            }
        }

        public IList<ContaPortadora> ListarContasPortadoras(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            using (InvokeContext invokeContext = new InvokeContext(orcamento, true))
            {
                Func<dynamic, FenixContext, string> Selecionar = (o, c) =>
                {
                    // The lambda returns a string, which Execute turns into the typed list of
                    // bearer accounts.
                    return o.oParcelamento.ObterListaContasPortadoras();
                };
                return invokeContext.Execute<List<ContaPortadora>>(Selecionar, false, false);
            }
        }
    }
}
