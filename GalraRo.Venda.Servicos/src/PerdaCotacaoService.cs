/*
 * Lists, records and prepares PerdaCotacao entries for an Orcamento, and converts domain objects
 * into contracts with Transform and TransformList. ListarCotacoesPerdidas reads from one of two
 * places: when an identifier is given it uses that Orcamento's in-memory PerdasCotacao, and
 * otherwise it uses the repository's paged query. RegistrarCotacoesPerdidasPorOrcamento builds the
 * data for the registration form, and SalvarRegistroPerdaCotacao passes the entry to
 * Orcamento.RegistrarPerdaCotacao. The two read methods run in read-only Spring transactions, and
 * the save runs in a writable one.
 */
using System.Collections.Generic;
using System.Linq;
using Spring.Transaction.Interceptor;
using GalraRo.Data.Pagging;
using GalraRo.Core;
using GalraRo.Core.Exceptions;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Repositorios.Venda.Orcamento;
using GalraRo.Spring.Data;
using GalraRo.Venda.Contratos.CotacoesPerdidas;
using GalraRo.Venda.Contratos.Orcamento;
using GalraRo.Venda.Contratos.Orcamento.PerdaCotacao;

namespace GalraRo.Venda.Servicos
{

    public class PerdaCotacaoService : IPerdaCotacaoService
    {
        [Transaction(ReadOnly = true)]
        public PageMessage<CotacaoPerdidaContract> ListarCotacoesPerdidas(FiltrosCotacaoPerdidaContract filtrosCotacaoPerdidaContract)
        {
            PageMessage<PerdaCotacao> cotacoesPerdidas = null;

            // With an identifier, the result is built in memory from one Orcamento and the rest of
            // the filter is ignored, except CodigosProdutos. Without one, the whole filter goes to
            // the repository, which handles the paging.
            if (!string.IsNullOrEmpty(filtrosCotacaoPerdidaContract.IdentificadorOrcamento))
            {
                var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(filtrosCotacaoPerdidaContract.IdentificadorOrcamento);
                var cotacoes = orcamento?.PerdasCotacao;
                // The product filter applies only when at least one code is given. Both sides are
                // trimmed before an exact, case-sensitive comparison, so " 123" matches "123 " but
                // "abc" does not match "ABC".
                if (filtrosCotacaoPerdidaContract.CodigosProdutos != null
                    && filtrosCotacaoPerdidaContract.CodigosProdutos.Any()
                    && cotacoes != null)
                    cotacoes =
                        cotacoes.Where(c => filtrosCotacaoPerdidaContract.CodigosProdutos
                            .Any(p =>
                                p.Trim() == c.Produto.Codigo.Trim())).ToList();


                // When Obter yields null, or no entries survive the product filter, the method
                // throws RegisterNotFoundException instead of returning an empty page.
                if (cotacoes == null || !cotacoes.Any()) 
                    throw new RegisterNotFoundException();
                // All matches go into a single page 1, and RowsCount equals the number of matches.
                cotacoesPerdidas = new PageMessage<PerdaCotacao>
                {
                    Entities = cotacoes,
                    RowsCount = (cotacoes != null) ? cotacoes.Count : 0,
                    ActualPage = 1,
                };
            }
            else
            {
                cotacoesPerdidas = DomainBaseRepository<PerdaCotacao, IPerdaCotacaoRepository>.Repository.Listar(filtrosCotacaoPerdidaContract);
            }
            // A null page from the repository becomes null here instead of an empty contract page.
            return cotacoesPerdidas != null ? cotacoesPerdidas.Transform<PageMessage<CotacaoPerdidaContract>>() : null;
        }

        /// <summary>
        /// This is a writable transaction because RegistrarPerdaCotacao changes the Orcamento. The
        /// response is the Orcamento's totals as they stand after the registration.
        /// </summary>
        [Transaction]
        public ItensTotaisOrcamentoContract SalvarRegistroPerdaCotacao(string identificadorOrcamento, SalvarRegistroPerdaCotacaoContract registroPerdaCotacao)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);
            orcamento.RegistrarPerdaCotacao(registroPerdaCotacao);
            return orcamento.Transform<ItensTotaisOrcamentoContract>();
        }
        
        [Transaction(ReadOnly = true)]
        public RegistrarPerdaCotacaoContract RegistrarCotacoesPerdidasPorOrcamento(string identificadorOrcamento, List<int> itenSelecionados)
        {
            var orcamento = Entidades.Venda.Orcamento.Orcamento.Obter(identificadorOrcamento);

            #region [Regras]
            // This check runs before any transform, so a quote without a Cliente always fails with
            // DomainLayerException.
            if (orcamento.Cliente == null)
                throw new DomainLayerException("Não existe um cliente para o orcamento.");
            #endregion

            var result = orcamento.Transform<RegistrarPerdaCotacaoContract>();
            if (result == null)
                return null;

            // Product fields are prefilled only when exactly one item id is selected and that id
            // exists on the quote. With zero or several ids, the fields keep what Transform gave
            // them.
            if (itenSelecionados.Count == 1 && orcamento.ItensOrcamento.Any())
            {
                var item = orcamento.ItensOrcamento.FirstOrDefault(i => i.Identificador == itenSelecionados.FirstOrDefault());
                if (item != null)
                {
                    result.CodigoProduto = item.Produto.CodigoProduto;
                    result.DescricaoProduto = item.DescricaoProduto;
                    result.Quantidade = item.Quantidade;
                    result.PrecoVenda = item.PrecoProduto;
                }
            }
            if(result.PerdaCotacao == null)
                result.PerdaCotacao = new List<PerdaCotacaoContract>();

            //Se for um orcamento novo, nao ira existir no banco de dados, entao sera preenchido com os itens adicionados ao orcamento
            if (orcamento.Numero.GetValueOrDefault() == 0)
                result.PerdaCotacao = orcamento.PerdasCotacao?.TransformList<PerdaCotacaoContract>();
            else
            {
                // For a quote that already has a Numero, the entries come from the repository by
                // that number and not from the in-memory PerdasCotacao. A null repository result
                // leaves PerdaCotacao null.
                var listPerda = DomainBaseRepository<PerdaCotacao, IPerdaCotacaoRepository>.Repository.ListarPorPedido(orcamento.Numero.Value);
                result.PerdaCotacao = listPerda?.TransformList<PerdaCotacaoContract>();
            }
            return result;
        }
        
    }
}
