/*
 * Domain error about open quotes for the chosen customer; the caller's domainData object goes to
 * the base with the message.
 */
using GalraRo.Core.Exceptions;
using System;

namespace GalraRo.Venda.Excecoes.Orcamento
{
    public class ExistemPedidosEmAbertoClienteException : DomainLayerException
    {
        public ExistemPedidosEmAbertoClienteException(Object domainData) : 
		base("Existem orçamentos em aberto para o cliente selecionado",domainData)
        {
        }
    }
}
