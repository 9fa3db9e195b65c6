/*
 * Checks the fiscal services against the seed. A tax class is saved and then found again through
 * its NCM filter. The outgoing note of a quote is read with its items, receivables, shipping
 * history, lots and delivery, and the return note with its payables and credit. Every call takes a
 * new service from ServiceContext. The unknown-code tests show that the two note services fail
 * differently: the outgoing one with a DomainLayerException carrying the service's message, the
 * incoming one with RegisterNotFoundException.
 */
using System;
using System.Linq;
using GalraRo.Core.Exceptions;
using GalraRo.Fiscal.Contratos;
using GalraRo.Fiscal.Servicos;
using GalraRo.Spring.Services;
using Xunit;

namespace GalraRo.Tests.Servicos
{
    /// <summary>
    /// GalraRo.Fiscal.Servicos FiscalService, NotaFiscalSaidaService and NotaFiscalEntradaService through ServiceContext
    /// (see UsuarioServiceTests): tax classes, note 18001 of quote 17102 and its return 18101 in the seed.
    /// </summary>
    public class FiscalServiceTests
    {
        [Fact]
        public void ClassificacaoSalvaEListadaPeloNcm()
        {
            // NCM 99999999 (class "T9") is the tests' own.
            var servico = new ServiceContext<IFiscalService>().Service;
            // Saving returns true, and the class is then read back through a second
            // ServiceContext, so the check goes through a separate service instance.
            Assert.True(servico.SalvarClassificacaoFiscal(new ClassificacaoFiscalContract { Codigo = "T9", CodigoExibicao = "99999999", Descricao = "CLASSE DE TESTES", PercentualIPI = 10 }));

            // Single requires the NCM filter to match exactly one class, so no other seeded class
            // may use this NCM.
            var classe = new ServiceContext<IFiscalService>().Service.ListarClassificacoes(new FiltrosListarClassificacoesFiscaisContract { CodigoNCM = "99999999", NumeroPagina = 1, TamanhoPagina = 10 }).Entities.Single();
            Assert.Equal("T9", classe.Codigo);
            Assert.Equal(10, classe.PercentualIPI);
        }

        [Fact]
        public void NotaDeSaidaDoPedidoEOsSeusDetalhes()
        {
            // A local function, so that each call below builds its own service instance.
            INotaFiscalSaidaService Servico() => new ServiceContext<INotaFiscalSaidaService>().Service;

            var nota = Servico().ListarNotasFiscaisPedido(17102).Single();
            Assert.Equal("4521", nota.Numero);
            Assert.Equal("JOSE CARLOS DA SILVA", nota.NomeCliente);
            Assert.Equal(new DateTime(2026, 11, 27), nota.DataEntrega);

            // Items are sorted by code before comparing, so the order the service returns doesn't
            // matter.
            Assert.Equal(new[] { 25.0, 10.0 }, Servico().ListarItens(18001).OrderBy(i => i.Codigo).Select(i => i.Quantidade));
            Assert.Equal(new[] { "4521/1", "4521/2" }, Servico().ListarContasReceber(18001).Select(c => c.Numero).OrderBy(n => n));
            // Only the latest history entry by date is checked, so the earlier shipping states can
            // vary.
            Assert.Equal("Já entregue", Servico().ListarHistoricoExpedicao(18001).OrderBy(h => h.Data).Last().DescricaoSituacao);
            Assert.Equal("A-2026-01", Servico().ListarLotes(18001).Single().Nome);
            var entrega = Servico().ObterEntrega(18001);
            Assert.Equal("CAMPINAS", entrega.CidadeEntrega);
            Assert.Equal(730, entrega.PesoBruto);
        }

        [Fact]
        public void NotaDeSaidaDesconhecidaLevantaAMensagemDoServico()
        {
            // Unlike the incoming-note service, this service reports an unknown code as
            // DomainLayerException, and Assert.Throws needs that exact type.
            var erro = Assert.Throws<DomainLayerException>(() => new ServiceContext<INotaFiscalSaidaService>().Service.ListarContasReceber(99));

            Assert.Equal("Nota fiscal com o código 99 não encontrada", erro.Message);
        }

        [Fact]
        public void NotaDeDevolucaoDoPedidoEOsSeusDetalhes()
        {
            INotaFiscalEntradaService Servico() => new ServiceContext<INotaFiscalEntradaService>().Service;

            Assert.Equal(18101, Servico().ListarNotasDevolucaoPedido(17102).Single().Codigo);
            Assert.Equal("4521", Servico().ListarItens(18101).Single().NotaDevolvida.Numero);
            Assert.Equal(210, Servico().ListarContasPagar(18101).Single().Valor);
            Assert.Equal("EM ABERTO", Servico().ListarCreditoDevolucao(18101).Single().Situacao);
            // Here an unknown code must raise exactly RegisterNotFoundException, not the
            // DomainLayerException of the outgoing-note service.
            Assert.Throws<RegisterNotFoundException>(() => Servico().ListarContasPagar(99));
        }
    }
}
