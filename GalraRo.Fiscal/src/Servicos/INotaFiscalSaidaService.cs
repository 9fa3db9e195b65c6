namespace GalraRo.Fiscal.Servicos
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using GalraRo.Core;
    using GalraRo.Core.Services.Exceptions;
    using GalraRo.Fiscal.Contratos.NotaFiscal.Saida;

    /// <summary>
    /// Representa a interface de serviço relacionada a nota fiscal de saída.
    /// </summary>
    [ObjectMap("NotaFiscalSaidaService")]
    [ServiceContract]
    public interface INotaFiscalSaidaService
    {
        /// <summary>
        /// Lista as contas a receber da nota fiscal de saída.
        /// </summary>
        /// <param name="codigoNotaFiscal">O código da nota fiscal de saída.</param>
        /// <returns>Retorna lista de conta a receber.</returns>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<ContaReceberNotaFiscalSaidaContract> ListarContasReceber(Int32 codigoNotaFiscal);

        /// <summary>
        /// Lista os históricos de expedição da nota fiscal de saída.
        /// </summary>
        /// <param name="codigoNotaFiscal">O código da nota fiscal de saída.</param>
        /// <returns>Retorna lista com os históricos de expedição.</returns>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<HistoricoExpedicaoNotaFiscalSaidaContract> ListarHistoricoExpedicao(Int32 codigoNotaFiscal);

        /// <summary>
        /// Lista os itens da nota fiscal de saída.
        /// </summary>
        /// <param name="codigoNotaFiscal">O código da nota fiscal de saída.</param>
        /// <returns>Retorna lista de itens da nota fiscal de saída.</returns>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<ItemNotaFiscalSaidaContract> ListarItens(Int32 codigoNotaFiscal);

        /// <summary>
        /// Lista os lotes dos itens da nota fiscal de saída.
        /// </summary>
        /// <param name="codigoNotaFiscal">O código da nota fiscal de saída.</param>
        /// <returns>Retorna lista de lotes dos itens da nota fiscal de saída.</returns>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<LoteItemNotaFiscalSaidaContract> ListarLotes(Int32 codigoNotaFiscal);

        /// <summary>
        ///  Método responsável por listar as notas fiscais de saída de um pedido.
        /// </summary>
        /// <param name="numeroPedido">O código do pedido de venda.</param>
        /// <returns>Retorna lista de notas fiscais de saída de um pedido.</returns>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<NotaFiscalSaidaContract> ListarNotasFiscaisPedido(Int32 numeroPedido);

        /// <summary>
        /// Metodo responsável por obter o trasportador da entrega da nota fiscal de saída.
        /// </summary>
        /// <param name="codigoNotaFiscal">O código da nota fiscal de saída.</param>
        /// <returns>Retorna trasportador da entrega da nota fiscal de saída.</returns>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        EntregaNotaFiscalSaidaContract ObterEntrega(int codigoNotaFiscal);
    }
}
