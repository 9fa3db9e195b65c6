/*
 * Exposes quote queries for clients. It lists open quotes as a page of contracts and returns the
 * client linked to a quote found by its identifier. Repository and entity results are mapped to
 * contracts through Transform.
 */
using GalraRo.Cliente.Contratos;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Venda.Contratos.Orcamento;

namespace GalraRo.Venda.Servicos
{
    public class ClienteOrcamentoService : IClienteOrcamentoService
    {
        public PageMessage<OrcamentoAbertoContract> ConsultarOrcamentosEmAberto(PesquisaOrcamentoAbertoContract pesquisa)
        {
            var result = ClienteOrcamento.Repository.ConsultarOrcamentosEmAberto(pesquisa);
            // A null repository result is passed through as null rather than an empty page.
            return result?.Transform<PageMessage<OrcamentoAbertoContract>>();
        }

        public ClienteContract ObterClienteOrcamento(string identificadorOrcamento)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            // A quote without a client gives null.
            return orcamento.Cliente?.Transform<ClienteContract>();
        }
    }
}
