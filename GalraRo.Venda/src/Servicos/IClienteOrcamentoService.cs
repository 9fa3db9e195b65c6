using GalraRo.Cliente.Contratos;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Venda.Contratos.Orcamento;

namespace GalraRo.Venda.Servicos
{
    /// <summary>
    /// A client's open quotes and the client of a quote (cut from ClienteOrcamentoService).
    /// </summary>
    [ObjectMap("ClienteOrcamentoService")]
    public interface IClienteOrcamentoService
    {
        PageMessage<OrcamentoAbertoContract> ConsultarOrcamentosEmAberto(PesquisaOrcamentoAbertoContract pesquisa);

        ClienteContract ObterClienteOrcamento(string identificadorOrcamento);
    }
}
