/*
 * Reads the indicator linked to a quote through an InvokeContext and maps it into an
 * IndicadorOrcamento, or returns null when there is none. The indicator object is read once from
 * the quote, and its other values are then read on the same context with that object passed as a
 * second lambda.
 */
using GalraRo.Dominio;
using GalraRo.Entidades.Cliente;
using GalraRo.Entidades.Venda.Orcamento;
using GalraRo.Integracao.Fenix;
using GalraRo.Repositorios.Venda.Orcamento;
using System.Linq.Expressions;

namespace GalraRo.Venda.Repositorios.Orcamento
{
    public partial class OrcamentoRepository : RepositoryBase, IOrcamentoRepository
    {
        /// <summary>
        /// Efetua o acesso a base de dados retornando os dados do indicador do orçamento.
        /// </summary>
        /// <param name="orcamento">O objeto Orcamento do orçamento.</param>
        /// <returns>IndicadorOrcamento.</returns>
        public IndicadorOrcamento ObterIndicador(GalraRo.Entidades.Venda.Orcamento.Orcamento orcamento)
        {
            // Stays null unless an indicator with a nonzero code is found, so callers must handle
            // a null result.
            IndicadorOrcamento indicador = null;

            // The context is disposed when this block ends, so every read has to happen inside it.
            using (InvokeContext invoke = new InvokeContext(orcamento, true))
            {
                dynamic info = invoke.Read(i => i.oIndicador);

                if (info != null)
                {
                    int codigo = invoke.Read(i => i.ObterOID(), i => info);

                    // A code of zero counts as no indicator, so null is returned.
                    if (codigo != 0)
                    {
                        // EnderecoFaturamentoIndicador is true only when the billing address type
                        // that is read equals "1".
                        indicador = new IndicadorOrcamento()
                        {
                            Codigo = codigo,
                            Nome = invoke.Read(i => i.ObterNome(), i => info),

                            BaseCalculoComissao = invoke.Read(i => i.ObterBaseCalculoComissao(), i => info),
                            ValorComissao = invoke.Read(i => i.ObterValorComissao(), i => info),

                            EnderecoFaturamentoIndicador = invoke.Read(i => i.ObterTipoEnderecoFaturamento() == "1", i => info),
                            LiberarPagamentoComissaoCaixa = invoke.Read(i => i.ObterPagarComissaoNoCaixa(), i => info)
                        };
                    }
                }
            }

            return indicador;
        }

    }
}
