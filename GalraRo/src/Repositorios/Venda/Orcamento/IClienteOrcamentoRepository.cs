/*
 * Contract combining IClienteRepository with IRepositoryBase over Cliente, adding a client lookup
 * from an Orcamento and a paged search of open orçamentos.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Cliente;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Repositorios.Cliente;
using GalraRo.Venda.Contratos.Orcamento;

namespace GalraRo.Repositorios.Venda.Orcamento
{
    [ObjectMap("ClienteOrcamentoRepository")]
    public interface IClienteOrcamentoRepository : IClienteRepository, IRepositoryBase<GalraRo.Entidades.Cliente.Cliente>
    {
        /// <summary>
        /// Types are fully qualified because Cliente and Orcamento alone would resolve to
        /// namespaces from this position.
        /// </summary>
        GalraRo.Entidades.Cliente.Cliente Obter(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento);
        PageMessage<OrcamentoAberto> ConsultarOrcamentosEmAberto(PesquisaOrcamentoAbertoContract pesquisa);
    }
}
