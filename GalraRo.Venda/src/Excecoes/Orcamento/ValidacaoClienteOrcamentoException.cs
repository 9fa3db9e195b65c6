/*
 * Domain error for customer pending issues. It can carry two more specific errors, open quotes and
 * seller mismatch, in properties the constructor leaves null until a caller sets them.
 */
using GalraRo.Core.Exceptions;

namespace GalraRo.Venda.Excecoes.Orcamento
{
    public class ValidacaoClienteOrcamentoException : DomainLayerException
    {
        public ValidacaoClienteOrcamentoException(): base("Existem pendências no cliente selecionado")
        {
        }
        public ExistemPedidosEmAbertoClienteException ExistemPedidosEmAbertoClienteException { get; set; }
        public VendedorRelacionadoClienteDiferenteVendedorLogadoException VendedorRelacionadoClienteDiferenteVendedorLogadoException { get; set; }
    }
}
