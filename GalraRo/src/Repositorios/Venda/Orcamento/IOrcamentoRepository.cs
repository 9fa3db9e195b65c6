/*
 * Declares queries over an Orcamento and the data around it, such as payment, installments,
 * addresses, items, sellers and carriers. Most members take the Orcamento entity as context and
 * return a list or a single value for it. Two Obter overloads produce that entity, and a few
 * members (ListarHistoricoOrcamento, ListarOrcamentos, ListarSituacoesVenda, one
 * ListarInconsistencias overload) work without it. The interface does not extend IRepositoryBase,
 * so only these members exist.
 */
using GalraRo.Venda.Contratos.Orcamento.Produto;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Financeiro;
using GalraRo.Entidades.Financeiro.Parcelamento;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Entidades.Vendedor;
using GalraRo.Financeiro;
using GalraRo.Venda.Contratos.Orcamento;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Venda.Orcamento
{
    [ObjectMap("OrcamentoRepository")]
    public interface IOrcamentoRepository
    {
        void CarregarFormaPagamento(Entidades.Venda.Orcamento.Orcamento orcamento);

        void CarregarOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento);

        /// <summary>
        /// codigoParcela names one installment whose grace periods are wanted, such as a
        /// ParcelaPlanoPagamento returned by ListarParcelasPlanoPagamento.
        /// </summary>
        IList<CarenciaParcelaPlanoPagamento> ListarCarenciasParcelaPlanoPagamento(Entidades.Venda.Orcamento.Orcamento orcamento, int codigoParcela);

        IList<ContaPortadora> ListarContasPortadoras(Entidades.Venda.Orcamento.Orcamento orcamento);

        IList<EnderecoOrcamento> ListarEnderecosOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento);

        IList<FormaPagamento> ListarFormasPagamento(Entidades.Venda.Orcamento.Orcamento orcamento);

        /// <summary>
        /// Takes no Orcamento; the search contract alone drives the paged history result.
        /// </summary>
        PageMessage<HistoricoOrcamento> ListarHistoricoOrcamento(PesquisaHistoricoOrcamentoContract pesquisa);

        IList<Inconsistencia> ListarInconsistencias(Entidades.Venda.Orcamento.Orcamento orcamento);

        /// <summary>
        /// This overload is keyed by a raw number, a seller password and a filter string instead of
        /// the entity, and returns TipoInconsistencia rather than Inconsistencia.
        /// </summary>
        IList<TipoInconsistencia> ListarInconsistencias(int numeroOrcamento, string senhaVendedor, string filtroIconsistencias);

        PageMessage<OrcamentoLista> ListarOrcamentos(FiltrosPesquisarOrcamentoContract filtros);

        /// <summary>
        /// codigoPlanoPagamento selects one plan, such as one of those returned by
        /// ListarPlanosPagamento.
        /// </summary>
        IList<ParcelaPlanoPagamento> ListarParcelasPlanoPagamento(Entidades.Venda.Orcamento.Orcamento orcamento, int codigoPlanoPagamento);

        IList<PlanoPagamento> ListarPlanosPagamento(Entidades.Venda.Orcamento.Orcamento orcamento);

        IList<Profissional> ListarProfissionais(Entidades.Venda.Orcamento.Orcamento orcamento);

        IList<SituacaoOrcamento> ListarSituacoesOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento);

        /// <summary>
        /// This is the only member with no parameters, so its list cannot vary per Orcamento.
        /// </summary>
        IList<SituacaoVenda> ListarSituacoesVenda();

        IList<TipoDocumento> ListarTiposDocumento(Entidades.Venda.Orcamento.Orcamento orcamento, int codigoFormaPagamento);

        IList<TipoDocumento> ListarTiposDocumentoEntrada(Entidades.Venda.Orcamento.Orcamento orcamento);

        /// <summary>
        /// tipoParcela is nullable, so callers may pass null.
        /// </summary>
        IList<TipoDocumento> ListarTiposDocumentoParaEdicao(Entidades.Venda.Orcamento.Orcamento orcamento, TipoParcela? tipoParcela);

        IList<TipoParcela> ListarTiposParcelas(Entidades.Venda.Orcamento.Orcamento orcamento);

        IList<Entidades.Vendedor.Vendedor> ListarVendedores(Entidades.Venda.Orcamento.Orcamento orcamento);

        /// <summary>
        /// This overload looks up by string identifier, while the next one looks up by number.
        /// </summary>
        Entidades.Venda.Orcamento.Orcamento Obter(string identificadorOrcamento);

        /// <summary>
        /// With the defaults, Obter(123) is the same as Obter(123, true, null): read-only, with no
        /// seller password.
        /// </summary>
        Entidades.Venda.Orcamento.Orcamento Obter(int numeroOrcamento, bool somenteLeitura = true, string senhaVendedor = null);

        /// <summary>
        /// The area comes back as an int here, while ObterNomeAreaVenda returns its name as a
        /// string.
        /// </summary>
        int ObterAreaVenda(Entidades.Venda.Orcamento.Orcamento orcamento);

        DocumentoPlanoPagamento ObterDocumentoPlanoPagamento(Entidades.Venda.Orcamento.Orcamento orcamento);

        /// <summary>
        /// Needs both the Orcamento and one of its ItemOrcamento entries, and returns a contract
        /// type rather than an entity.
        /// </summary>
        EncomendaItemOrcamentoContract ObterEncomendaItemOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento);

        FormaPagamento ObterFormaPagamento(Entidades.Venda.Orcamento.Orcamento orcamento);

        IndicadorOrcamento ObterIndicador(Entidades.Venda.Orcamento.Orcamento orcamento);

        /// <summary>
        /// Adds codigoIndicador to pick a specific IndicadorOrcamento, where the overload above has
        /// only the entity.
        /// </summary>
        IndicadorOrcamento ObterIndicador(Entidades.Venda.Orcamento.Orcamento orcamento, int codigoIndicador);

        /// <summary>
        /// Returns one item picked by idItemObjeto, unlike ObterItensOrcamento, which returns them
        /// all.
        /// </summary>
        ItemOrcamento ObterItemOrcamentoPorIdItemObjeto(Entidades.Venda.Orcamento.Orcamento orcamento, int idItemObjeto);

        IList<ItemOrcamento> ObterItensOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento);

        /// <summary>
        /// Needs a password string besides the entity, like the senhaVendedor of Obter.
        /// </summary>
        Markup ObterMarkup(Entidades.Venda.Orcamento.Orcamento orcamento, string senha);

        string ObterNomeAreaVenda(Entidades.Venda.Orcamento.Orcamento orcamento);

        Parcelamento ObterParcelamento(Entidades.Venda.Orcamento.Orcamento orcamento);

        IList<Parcela> ObterParcelas(Entidades.Venda.Orcamento.Orcamento orcamento);

        TipoDocumento ObterTipoDocumento(Entidades.Venda.Orcamento.Orcamento orcamento);

        TransportadoraOrcamento ObterTransportadora(Entidades.Venda.Orcamento.Orcamento orcamento);

        /// <summary>
        /// Returns ItemOrcamentoContract projections, whereas ObterItensOrcamento returns
        /// ItemOrcamento entities for the same Orcamento.
        /// </summary>
        IList<ItemOrcamentoContract> ListarItensOrcamento(Entidades.Venda.Orcamento.Orcamento orcamento);
    }
}
