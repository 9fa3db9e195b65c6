namespace GalraRo.Fiscal.Servicos
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using GalraRo.Core;
    using GalraRo.Core.Services.Exceptions;
    using GalraRo.Fiscal.Contratos.NotaFiscal.Entrada;

    /// <summary>
    /// Representa a interface de serviço relacionada a nota fiscal de entrada.
    /// </summary>
    [ObjectMap("NotaFiscalEntradaService")]
    [ServiceContract]
    public interface INotaFiscalEntradaService
    {
        /// <summary>
        /// Lista as contas a pagas da nota fiscal de entrada.
        /// </summary>
        /// <param name="codigoNotaFiscal">O código da nota fiscal de entrada.</param>
        /// <returns>Retorna lista de conta a pagar.</returns>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<ContaPagarNotaFiscalEntradaContract> ListarContasPagar(Int32 codigoNotaFiscal);

        /// <summary>
        /// Lista o credito devolução de um pedido de venda.
        /// </summary>
        /// <param name="codigoNotaFiscal">O código da nota fiscal de entrada.</param>
        /// <returns>Retorna lista de conta a pagar.</returns>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<ContaPagarNotaFiscalEntradaContract> ListarCreditoDevolucao(Int32 codigoNotaFiscal);

        /// <summary>
        /// Lista os itens da nota fiscal de entrada.
        /// </summary>
        /// <param name="codigoNotaFiscal">O código da nota fiscal de entrada.</param>
        /// <returns>Retorna lista de item da nota fiscal de entrada.</returns>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<ItemNotaFiscalEntradaContract> ListarItens(Int32 codigoNotaFiscal);

        /// <summary>
        /// Lista as notas de devolução de um pedido de venda
        /// </summary>
        /// <param name="numeroPedido">O código do pedido de venda</param>
        /// <returns>Retorna a lista de notas de devolução do pedido de venda</returns>
        [OperationContract]
        [FaultContract(typeof(GenericFaultException))]
        IList<NotaFiscalEntradaContract> ListarNotasDevolucaoPedido(Int32 numeroPedido);
    }
}
