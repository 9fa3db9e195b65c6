/*
 * Interface, registered under PerdaCotacaoService, for searching lost quotes page by page and for
 * recording losses against a quote's items. The two recording operations are keyed by the quote's
 * string identifier.
 */
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Venda.Contratos.CotacoesPerdidas;
using GalraRo.Venda.Contratos.Orcamento;
using GalraRo.Venda.Contratos.Orcamento.PerdaCotacao;

namespace GalraRo.Venda.Servicos
{
    /// <summary>
    /// Quotes lost to competitors (cut from PerdaCotacaoService).
    /// </summary>
    [ObjectMap("PerdaCotacaoService")]
    public interface IPerdaCotacaoService
    {
        PageMessage<CotacaoPerdidaContract> ListarCotacoesPerdidas(FiltrosCotacaoPerdidaContract filtrosCotacaoPerdidaContract);

        ItensTotaisOrcamentoContract SalvarRegistroPerdaCotacao(string identificadorOrcamento, SalvarRegistroPerdaCotacaoContract registroPerdaCotacao);

        RegistrarPerdaCotacaoContract RegistrarCotacoesPerdidasPorOrcamento(string identificadorOrcamento, List<int> itenSelecionados);
    }
}
