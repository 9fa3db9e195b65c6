/*
 * Declares the data-access contract for an Orcamento and the data that hangs off it: payment
 * forms, document types, parcels, payment plans, items, situations, history, markup and related
 * lookups. An Orcamento is fetched by string identifier or by number. Nearly every other member
 * takes an Orcamento as its first argument, so a caller needs one, for instance from Obter, before
 * using them. As a WCF ServiceContract, only members marked OperationContract become remote
 * operations. The unmarked ones can be called only in process.
 */
using GalraRo.Comum.Enum;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Dominio.Entidades;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Comum.Pesquisa.Orcamento;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using System.Collections.Generic;
using System.ServiceModel;

namespace GalraRo.Orcamento.Dominio.Repositorios
{
    /// <summary>
    /// ObjectMap ties the interface to the name "OrcamentoRepository". ServiceContract turns the
    /// members marked OperationContract into a WCF contract.
    /// </summary>
    [ObjectMap("OrcamentoRepository")]
    [ServiceContract]
    public interface IOrcamentoRepository
    {
        #region Obter

        /// <summary>
        /// WCF needs each operation name in a contract to be unique. The two Obter overloads
        /// therefore carry explicit Names ("Obter" and "ObterPorNumero"), and the contract would
        /// fail to load without them.
        /// </summary>
        [OperationContract(Name = "Obter")]
        Entidades.Orcamento.Orcamento Obter(string identificadorOrcamento);

        /// <summary>
        /// A C# caller that passes only the number gets somenteLeitura true and senhaVendedor null
        /// from the defaults.
        /// </summary>
        [OperationContract(Name = "ObterPorNumero")]
        Entidades.Orcamento.Orcamento Obter(int numeroOrcamento, bool somenteLeitura = true, string senhaVendedor = null);

        #endregion

        #region Carregar

        /// <summary>
        /// It returns nothing, so any effect shows up only through the Orcamento instance passed
        /// in.
        /// </summary>
        [OperationContract]
        void CarregarOrcamento(Entidades.Orcamento.Orcamento orcamento);

        /// <summary>
        /// This member has no OperationContract, so unlike CarregarOrcamento it is not exposed over
        /// WCF.
        /// </summary>
        void CarregarFormaPagamento(Entidades.Orcamento.Orcamento orcamento);

        #endregion

        #region EnderecoOrcamento

        [OperationContract]
        IList<EnderecoOrcamento> ListarEnderecosOrcamento(Entidades.Orcamento.Orcamento orcamento);

        #endregion

        #region FormaPagamento

        [OperationContract]
        IList<GalraRo.Dominio.Entidades.FormaPagamento> ListarFormasPagamento(Entidades.Orcamento.Orcamento orcamento);

        #endregion

        #region TipoDocumento

        /// <summary>
        /// The codigoFormaPagamento argument narrows the result to one payment form. This overload
        /// takes the operation name ListarTiposDocumento.
        /// </summary>
        [OperationContract]
        IList<GalraRo.Dominio.Entidades.TipoDocumento> ListarTiposDocumento(Entidades.Orcamento.Orcamento orcamento, int codigoFormaPagamento);

        #endregion

        #region Parcela

        [OperationContract]
        IList<Parcela> ObterParcelas(Entidades.Orcamento.Orcamento orcamento);

        /// <summary>
        /// This overload has no OperationContract, which avoids a second operation named
        /// ListarTiposDocumento. Adding the attribute here would also need a distinct Name. It
        /// takes a nullable TipoParcela in place of an Orcamento.
        /// </summary>
        IList<GalraRo.Dominio.Entidades.TipoDocumento> ListarTiposDocumento(TipoParcela? tipoParcela);

        #endregion

        #region FormaPagamento

        [OperationContract]
        GalraRo.Dominio.Entidades.FormaPagamento ObterFormaPagamento(Entidades.Orcamento.Orcamento orcamento);

        #endregion

        #region TipoDocumento

        [OperationContract]
        GalraRo.Dominio.Entidades.TipoDocumento ObterTipoDocumento(Entidades.Orcamento.Orcamento orcamento);

        #endregion

        #region AreaVenda

        [OperationContract]
        int ObterAreaVenda(Entidades.Orcamento.Orcamento orcamento);

        #endregion

        #region ItemOrcamento

        [OperationContract]
        IList<ItemOrcamento> ObterItensOrcamento(Entidades.Orcamento.Orcamento orcamento);

        #endregion

        #region PlanoPagamento

        [OperationContract]
        IList<Entidades.PlanoPagamento> ListarPlanosPagamento(Entidades.Orcamento.Orcamento orcamento);

        #endregion

        #region ParcelaPlanoPagamento

        /// <summary>
        /// The plan, parcel and carencia lookups scoped by an Orcamento follow the same chain as
        /// IPlanoPagamentoRepository: a plan is identified by codigoPlanoPagamento, then a parcel
        /// by codigoParcela.
        /// </summary>
        [OperationContract]
        IList<Entidades.ParcelaPlanoPagamento> ListarParcelasPlanoPagamento(Entidades.Orcamento.Orcamento orcamento, int codigoPlanoPagamento);

        #endregion

        #region CarenciaParcelaPlanoPagamento

        [OperationContract]
        IList<Entidades.CarenciaParcelaPlanoPagamento> ListarCarenciasParcelaPlanoPagamento(Entidades.Orcamento.Orcamento orcamento, int codigoParcela);

        #endregion

        #region DocumentoPlanoPagamento

        [OperationContract]
        Entidades.DocumentoPlanoPagamento ObterDocumentoPlanoPagamento(Entidades.Orcamento.Orcamento orcamento);

        #endregion

        #region TipoDocumentoEntrada

        [OperationContract]
        IList<GalraRo.Dominio.Entidades.TipoDocumento> ListarTiposDocumentoEntrada(Entidades.Orcamento.Orcamento orcamento);

        #endregion

        #region Parcelamento

        [OperationContract]
        Parcelamento ObterParcelamento(Entidades.Orcamento.Orcamento orcamento);

        #endregion

        #region HistoricoOrcamento

        /// <summary>
        /// This lookup is scoped by a search contract rather than by an Orcamento, and it returns
        /// one page wrapped in PageMessage.
        /// </summary>
        [OperationContract]
        PageMessage<HistoricoOrcamento> ListarHistoricoOrcamento(PesquisaHistoricoOrcamentoContract pesquisa);

        #endregion

        #region Inconsistencia

        [OperationContract]
        IList<Inconsistencia> ListarInconsistencias(Entidades.Orcamento.Orcamento orcamento);

        #endregion

        #region OrcamentoLista

        /// <summary>
        /// The listing starts from filters, not from a loaded Orcamento, so it can run before any
        /// Obter call.
        /// </summary>
        [OperationContract]
        PageMessage<OrcamentoLista> ListarOrcamentos(FiltrosPesquisarOrcamentoContract filtros);

        #endregion

        #region EncomendaItemOrcamento

        /// <summary>
        /// It needs both the Orcamento and the specific ItemOrcamento.
        /// </summary>
        [OperationContract]
        EncomendaItemOrcamentoContract ObterEncomendaItemOrcamento(Entidades.Orcamento.Orcamento orcamento, ItemOrcamento itemOrcamento);

        #endregion

        #region SituacaoOrcamento

        /// <summary>
        /// The situacao argument is a plain string key. Its accepted values are left to the
        /// implementation.
        /// </summary>
        [OperationContract]
        SituacaoOrcamento ObterSituacaoOrcamento(Entidades.Orcamento.Orcamento orcamento, string situacao);

        [OperationContract]
        IList<SituacaoOrcamento> ListarSituacoesOrcamento(Entidades.Orcamento.Orcamento orcamento);

        #endregion

        #region SituacaoVenda

        /// <summary>
        /// This is the only member that takes no arguments at all.
        /// </summary>
        [OperationContract]
        IList<SituacaoVenda> ListarSituacoesVenda();

        #endregion

        #region ContaPortadora

        /// <summary>
        /// This member and every member after it lack OperationContract, so they stay outside the
        /// WCF contract.
        /// </summary>
        IList<ContaPortadora> ListarContasPortadoras(Entidades.Orcamento.Orcamento orcamento);

        #endregion

        #region Markup

        /// <summary>
        /// The senha argument travels with the Orcamento for this lookup.
        /// </summary>
        Markup ObterMarkup(Entidades.Orcamento.Orcamento orcamento, string senha);

        #endregion

        #region IndicadorOrcamento

        IndicadorOrcamento ObterIndicador(Entidades.Orcamento.Orcamento orcamento);

        /// <summary>
        /// This overload adds codigoIndicador. Neither overload is a WCF operation, so no Name is
        /// needed to tell them apart.
        /// </summary>
        IndicadorOrcamento ObterIndicador(Entidades.Orcamento.Orcamento orcamento, int codigoIndicador);

        #endregion

        #region TransportadoraOrcamento

        TransportadoraOrcamento ObterTransportadora(Entidades.Orcamento.Orcamento orcamento);

        #endregion

        #region Vendedor

        IList<GalraRo.Dominio.Entidades.Vendedor> ListarVendedores(Entidades.Orcamento.Orcamento orcamento);

        #endregion

        #region Profissional

        IList<Entidades.Profissional> ListarProfissionais(Entidades.Orcamento.Orcamento orcamento);

        #endregion

        #region ProdutoControleLote

        /// <summary>
        /// Results are paged and narrowed by filters, unlike ListarProfissionais above, which
        /// returns a plain list.
        /// </summary>
        PageMessage<Entidades.ProdutoControleLote> ListarProdutosControleLote(Entidades.Orcamento.Orcamento orcamento, FiltrosListarProdutosControleLoteContract filtros);

        #endregion

        #region ItemOrcamento

        /// <summary>
        /// An item can be located in two ways: by its indiceItemOrcamento position here, or by
        /// idItemObjeto below.
        /// </summary>
        ItemOrcamento ObterItemOrcamentoPorIndice(Entidades.Orcamento.Orcamento orcamento, int indiceItemOrcamento);

        ItemOrcamento ObterItemOrcamentoPorIdItemObjeto(Entidades.Orcamento.Orcamento orcamento, int idItemObjeto);

        #endregion
    }
}
