/*
 * Builds IndicadorOrcamento values from an Orcamento through a read-only InvokeContext that is
 * disposed when each method ends. One overload reads the oIndicador object attached to the
 * orcamento and returns null when that object is missing or has OID 0. The other trusts the
 * caller's code and always returns an object.
 */
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using GalraRo.Orcamento.Dominio.Repositorios;
using GalraRo.Integracao.Fenix;

namespace GalraRo.Orcamento.Dominio.Repositorio.Fenix
{
    public partial class OrcamentoRepository : RepositoryBase, IOrcamentoRepository
    {
        
        public IndicadorOrcamento ObterIndicador(Entidades.Orcamento.Orcamento orcamento)
        {
            using (var context = new InvokeContext(orcamento, readOnly: true))
            {
                var indicador = context.Read(i=>i.oIndicador);

                if (indicador == null)
                    return null;

                // The second lambda makes indicador, not the orcamento, the target of the read, so
                // this and each later read query the indicator object.
                int codigo = context.Read(i => i.ObterOID(), i => indicador);

                // An indicator whose OID is 0 is treated the same as a missing one.
                if (codigo == 0)
                    return null;

                return new IndicadorOrcamento()
                {
                    Codigo = codigo,
                    Nome = context.Read(i => i.ObterNome(), i => indicador),
                    BaseCalculoComissao = context.Read(i => i.ObterBaseCalculoComissao(), i => indicador),
                    ValorComissao = context.Read(i => i.ObterValorComissao(), i => indicador),
                    EnderecoFaturamentoIndicador = context.Read(i => i.ObterTipoEnderecoFaturamento() == "1", i => indicador),
                    LiberarPagamentoComissaoCaixa = context.Read(i => i.ObterPagarComissaoNoCaixa(), i => indicador)
                };
            }
        }

        public IndicadorOrcamento ObterIndicador(Entidades.Orcamento.Orcamento orcamento, int codigoIndicador)
        {
            using (var context = new InvokeContext(orcamento, readOnly: true))
            {
                // Codigo is not checked here. Only Nome uses codigoIndicador, while the commission
                // and billing values come from methods on the orcamento itself.
                return new IndicadorOrcamento()
                {
                    Codigo = codigoIndicador,
                    Nome = context.Read(i => i.oIndicador.ObterNome(codigoIndicador)),
                    BaseCalculoComissao = context.Read(i => i.ObterBaseCalculoComissaoIndicador()),
                    ValorComissao = context.Read(i => i.ObterValorComissaoIndicador()),
                    EnderecoFaturamentoIndicador = context.Read(i => i.ObterIndicadorEnderecoFaturamento()),
                    LiberarPagamentoComissaoCaixa = context.Read(i => i.ObterIndicadorPagarComissaoNoCaixa())
                };
            }
        }
    }
}
