using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GalraRo.Comum;
using GalraRo.Comum.Contratos;
using GalraRo.Core.Exceptions;
using GalraRo.Produto.Contratos.Lote;
using GalraRo.Produto.Contratos.Preco;
using GalraRo.Produto.Servicos;
using GalraRo.Spring.Services;
using Xunit;

namespace GalraRo.Tests.Servicos
{
    /// <summary>
    /// GalraRo.Produto.Servicos LoteService and OfertaService through ServiceContext (see UsuarioServiceTests): the lots
    /// of product 3001 in the seed; offers as the parameter GRUPO_OFERTAS ('S' in the seed) chooses:
    /// the product's promotions, which ProdutoService.SalvarPromocao writes.
    /// </summary>
    public class LoteOfertaServiceTests
    {
        private static FiltrosListarLotesProdutoConsultaContract Filtros(string produto) =>
            new FiltrosListarLotesProdutoConsultaContract { CodigoProduto = produto, NumeroPagina = 1, TamanhoPagina = 10 };

        [Fact]
        public void LotesDoProdutoESeusTotais()
        {
            var lotes = new ServiceContext<ILoteService>().Service.ListarLotesProduto(Filtros("3001"));

            Assert.Equal(new[] { "B-2026-02", "A-2026-01", "A-2026-01" }, lotes.Lotes.Entities.Select(l => l.Lote));
            Assert.Equal("Bloqueado", lotes.Lotes.Entities.First().Situacao);
            // Lot L001 of branch 01: 55 out (30 + 25 invoiced) less 12.5 reserved.
            Assert.Equal(42.5, lotes.Lotes.Entities.ElementAt(1).QuantidadeDisponivelVenda);
            Assert.Equal(4, lotes.Totais.QuantidadeBloqueadoVenda);
            Assert.Equal(12.5, lotes.Totais.QuantidadeReservaLote);

            var reservados = new ServiceContext<ILoteService>().Service.ListarLotesReservados(Filtros("3001"));
            var reserva = reservados.Lotes.Entities.Single();
            Assert.Equal(17101, reserva.Pedido);
            Assert.Equal("Ana Souza", reserva.Vendedor);
            Assert.Equal(5, reserva.CaixasReservado);
            Assert.Equal(1, reservados.QuantidadeLotesPagina);
        }

        /// <summary>
        /// GERENTE sees branches 02 and 90 only: 3001's lots of branch 01 (L002 blocked, L001 reserved) count in no total.
        /// In test mode every Fenix context logs in the configured user, here set to GERENTE for this case.
        /// </summary>
        [Fact]
        public void TotaisDosLotesSoDasFiliaisDoUsuario()
        {
            var usuario = typeof(FenixConfig).GetField("_usuario", BindingFlags.NonPublic | BindingFlags.Static);
            var senha = typeof(FenixConfig).GetField("_senha", BindingFlags.NonPublic | BindingFlags.Static);
            var (usuarioAnterior, senhaAnterior) = (FenixConfig.Usuario, FenixConfig.Senha);
            usuario.SetValue(null, "GERENTE");
            senha.SetValue(null, "gerente123");
            try
            {
                var lotes = new ServiceContext<ILoteService>().Service.ListarLotesProduto(Filtros("3001"));

                Assert.Equal("A-2026-01", lotes.Lotes.Entities.Single().Lote);
                Assert.Equal(0, lotes.Totais.QuantidadeBloqueadoVenda);
                Assert.Equal(0, lotes.Totais.QuantidadeReservaLote);
                Assert.Equal(0, lotes.Totais.QuantidadeSaidaLote);
            }
            finally
            {
                usuario.SetValue(null, usuarioAnterior);
                senha.SetValue(null, senhaAnterior);
            }
        }

        /// <summary>
        /// A reservation of 10 on lot L003 (branch 90), which has no shipment: the reserved listing leaves it out, and so do its totals.
        /// </summary>
        [Fact]
        public void ReservaEmLoteSemSaidaFicaForaDosTotaisDosReservados()
        {
            OrcamentoServiceTests.Executar("insert into RESERVALOTE (ID, QUANT, FILIAL, CODPRO, LOTEINTERNO, RITEM) values (1999, 10, '90', '3001', 'L003', 171011) on conflict do nothing");
            try
            {
                var reservados = new ServiceContext<ILoteService>().Service.ListarLotesReservados(Filtros("3001"));

                Assert.Equal("A-2026-01", reservados.Lotes.Entities.Single().Lote);
                Assert.Equal(1, reservados.Totais.QuantidadeLotes);
                Assert.Equal(12.5, reservados.Totais.QuantidadeReservaLote);
                Assert.Equal(5, reservados.Totais.QuantidadeCaixasReservaLote);
            }
            finally { OrcamentoServiceTests.Executar("delete from RESERVALOTE where ID = 1999"); }
        }

        [Fact]
        public void ProdutoSemLoteLevantaRegistroNaoEncontrado()
        {
            Assert.Throws<RegisterNotFoundException>(() => new ServiceContext<ILoteService>().Service.ListarLotesProduto(Filtros("2001")));
        }

        [Fact]
        public void PromocaoSalvaEhOfertaDoProduto()
        {
            // Promotion 9801 is the tests' own; saved again, the same promotion is updated.
            new ServiceContext<IProdutoService>().Service.SalvarPromocao(new List<OfertaProdutoContract>
            {
                new OfertaProdutoContract
                {
                    CodigoPromocao = 9801, Descricao = "PROMOCAO DE TESTES", DataInicial = DateTime.Today, DataFinal = DateTime.Today.AddDays(10), Preco = 39.9, QuantidadeOfertada = 100,
                    FormasPagamento = new List<FormaPagamentoOfertaContract> { new FormaPagamentoOfertaContract { Codigo = 12, CodigoTipoDocumento = 2303 } }
                }
            }, "3001");

            var oferta = new ServiceContext<IOfertaService>().Service.ListarOfertasProduto(new FiltrosListarOfertasProdutoContract { CodigoProduto = "3001", NumeroPagina = 1, TamanhoPagina = 10 })
                .Entities.Single(o => o.Descricao == "PROMOCAO DE TESTES");
            Assert.Equal(39.9, oferta.Preco);
            Assert.Equal(new[] { "01", "02", "03", "90" }, oferta.Filiais.Select(f => f.Codigo).OrderBy(c => c));
            Assert.Equal("BOLETO BANCARIO", oferta.FormasPagamento.Single().NomeTipoDocumento);
        }

        [Fact]
        public void ProdutoSemPromocaoLevantaRegistroNaoEncontrado()
        {
            // 2001 has an offer in OFERTASEST, which GRUPO_OFERTAS 'S' does not list.
            Assert.Throws<RegisterNotFoundException>(() => new ServiceContext<IOfertaService>().Service
                .ListarOfertasProduto(new FiltrosListarOfertasProdutoContract { CodigoProduto = "2001", NumeroPagina = 1, TamanhoPagina = 10 }));
        }
    }
}
