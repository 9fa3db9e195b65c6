/*
 * Client subtype for quotes that swaps in its own repository, resolved from the Spring object
 * factory on first use and then cached in a static field.
 */
using GalraRo.Entidades.Cliente;
using GalraRo.Repositorios.Venda.Orcamento;
using Spring = GalraRo.Spring;

namespace GalraRo.Entidades.Venda.Orcamento
{
    public class ClienteOrcamento : Cliente.Cliente
    {
        static IClienteOrcamentoRepository _repository;
        public static new IClienteOrcamentoRepository Repository => _repository ?? (_repository = Spring.ObjectFactory.GetObject<IClienteOrcamentoRepository>());
    }
}
