/*
 * Checks the payment methods and their document types, the financing plans with their instalment
 * options and grace periods, a financing simulation and its inverse, and the error for an unknown
 * plan. Every call opens a fresh ServiceContext without a credential.
 */
using System.Linq;
using GalraRo.Core.Exceptions;
using GalraRo.Financeiro.Contratos.Parcelamento;
using GalraRo.Financeiro.Servicos.Parcelamento;
using GalraRo.Spring.Services;
using Xunit;

namespace GalraRo.Tests.Servicos
{
    /// <summary>
    /// GalraRo.Financeiro.Servicos FormaPagamentoService and PlanoPagamentoService through ServiceContext (see
    /// UsuarioServiceTests), on GalraRo.Financeiro.Repositorios.Fenix's repositories and the Fenix stand-in's payment methods, document
    /// types and plans.
    /// </summary>
    public class PagamentoServiceTests
    {
        [Fact]
        public void FormasDePagamentoESeusTiposDeDocumento()
        {
            var servico = new ServiceContext<IFormaPagamentoService>().Service;

            Assert.Equal(new[] { "A VISTA", "30/60/90 DIAS", "ENTRADA + 2X" }, servico.Listar().Select(f => f.Nome));
            Assert.Equal(new[] { 21, 23, 24 }, new ServiceContext<IFormaPagamentoService>().Service.ListarTiposDocumento(13).Select(t => t.Codigo));
        }

        [Fact]
        public void PlanosParcelasCarenciasESimulacao()
        {
            IPlanoPagamentoService Servico() => new ServiceContext<IPlanoPagamentoService>().Service;

            Assert.Equal(new[] { "CREDIARIO LOJA", "CARTAO SEM JUROS" }, Servico().ListarPlanosPagamento().Select(p => p.Nome));
            // Plan 31's instalment options, then the grace periods of option 311.
            Assert.Equal(new[] { 3, 6 }, Servico().ListarParcelasPlanoPagamento(31).Select(p => p.Quantidade));
            Assert.Equal(new[] { 30, 60 }, Servico().ListarCarenciasParcelaPlanoPagamento(311).Select(c => c.Dias));

            // 1100 less 100 down, 3 instalments at 2.5% a month, the first after 60 days.
            var simulacao = Servico().SimularFinanciamento(new SimularFinanciamentoContract { CodigoPlanoPagamento = 31, CodigoParcela = 311, CodigoCarencia = 3112, ValorEntrada = 100, ValorFinanciado = 1100 });
            // The amount financed is 1000,00. The 60-day start adds one month, 1000,00 x 1,025 =
            // 1025,00, and 1025,00 x 0,025 / (1 - 1,025^-3) = 358,89.
            Assert.Equal(358.89, simulacao.ValorParcela);
            // Given the instalment instead of the amount, the simulation returns the amount
            // financed, equal to 1100 at one decimal place.
            var inversa = Servico().SimularFinanciamento(new SimularFinanciamentoContract { CodigoPlanoPagamento = 31, CodigoParcela = 311, CodigoCarencia = 3112, ValorEntrada = 100, ValorParcela = 358.89 });
            Assert.Equal(1100, inversa.ValorFinanciado, 1);
        }

        [Fact]
        public void PlanoDesconhecidoLevantaARecusaDoFenix()
        {
            // Plan 99 is unknown, so the simulation throws DomainLayerException with the service's
            // message.
            var erro = Assert.Throws<DomainLayerException>(() => new ServiceContext<IPlanoPagamentoService>().Service
                .SimularFinanciamento(new SimularFinanciamentoContract { CodigoPlanoPagamento = 99, CodigoParcela = 311, ValorFinanciado = 1000 }));

            Assert.Contains("Plano de pagamento 99 não encontrado.", erro.Message);
        }
    }
}
