/*
 * Checks the product services: listing and reading products with their images, references and
 * branches, and the queries for aggregates, similars, client orders, classes, tinting systems and
 * availability. It also saves a product with its class, status and unit, reads and creates branch
 * stock, and expects the not-found error on an empty search. Each call opens a new ServiceContext
 * without a credential. SalvarProdutoClasseStatusEUnidade checks a row count through
 * OrcamentoServiceTests.Executar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Comum.Contratos;
using GalraRo.Core.Exceptions;
using GalraRo.Produto.Contratos;
using GalraRo.Produto.Contratos.Estoque;
using GalraRo.Produto.Servicos;
using GalraRo.Spring.Services;
using Xunit;

namespace GalraRo.Tests.Servicos
{
    /// <summary>
    /// GalraRo.Produto.Servicos ProdutoService and EstoqueService through ServiceContext (see UsuarioServiceTests): the
    /// products of PRODUTOCAD and the Fenix stand-in's product queries.
    /// </summary>
    public class ProdutoServiceTests
    {
        /// <summary>
        /// A new context on every access.
        /// </summary>
        private static IProdutoService Servico => new ServiceContext<IProdutoService>().Service;

        [Fact]
        public void ListarEObterComImagensEReferencias()
        {
            var tintas = Servico.Listar(new FiltrosListarProdutosContract { Descricao = "TINTA", Ordem = "CODIGO", NumeroPagina = 1, TamanhoPagina = 10 });
            // Ordered by code, the search for TINTA finds 1001 and 1003, and the first one has an
            // image.
            Assert.Equal(new[] { "1001", "1003" }, tintas.Entities.Select(p => p.Codigo));
            Assert.True(tintas.Entities.First().ExisteImagem);

            var produto = Servico.ObterProduto("1001");
            Assert.Equal("TINTA ACRILICA BRANCA 18L", produto.Descricao);
            Assert.Equal("tinta-acrilica-branca-18l.jpg", produto.Imagens.Single().Nome);
            Assert.Equal("TA18B-EAN", produto.OutrasReferencias.Single().Referencia);
            // The branch codes are sorted before the comparison, so only the set of branches is
            // checked.
            Assert.Equal(new[] { "01", "02", "90" }, Servico.ListarFiliaisProduto("1001").Estoques.Select(e => e.CodigoFilial).OrderBy(c => c));
        }

        [Fact]
        public void ConsultasDoFenix()
        {
            // The same filter serves the aggregate, similar and reservation queries.
            var pesquisa = new FiltrosListarProdutosContract { Codigo = "1001", CodigoFilial = "01", NumeroPagina = 1, TamanhoPagina = 10 };

            Assert.Equal("1002", Servico.ConsultarAgregados(pesquisa).Entities.Single().Codigo);
            Assert.Equal("1003", Servico.ConsultarSimilares(pesquisa).Entities.Single().Codigo);
            Assert.Equal(15101, Servico.ConsultarPedidoCliente(new PesquisaPedidoClienteContract { CodigoProduto = "1001", CodigoFilial = "01", NumeroPagina = 1, TamanhoPagina = 10 }).Entities.Single().NumeroPedido);
            Assert.Equal(new[] { "01", "02", "03" }, Servico.ListarTodasClasses().Select(c => c.ClasseProduto));
            Assert.Equal("TINTAS DO SUL COLOR", Servico.ConsultarSistemaTintometrico().Single().Descricao);
            Assert.Equal("ENCOMENDA", Servico.ConsultarDisponibilidade().Single().Nome);

            // The single reservation of 1001 at branch 01, with its client's name and order date.
            var reserva = new ServiceContext<IEstoqueService>().Service.ConsultarReservasProduto(pesquisa).Entities.Single();
            Assert.Equal("MARIA APARECIDA DA SILVA", reserva.NomeCliente);
            Assert.Equal(new DateTime(2026, 1, 5), reserva.DataPedido);
        }

        [Fact]
        public void SalvarProdutoClasseStatusEUnidade()
        {
            // A new product takes the next code and the tax class of its NCM (7318.15.00 -> 73181500).
            var codigo = Servico.Salvar(new GalraRo.Produto.Contratos.ProdutoContract { DescricaoCurta = "PARAFUSO 6MM", Referencia = "PAR-6", CodigoClasse = "03", CodigoFornecedor = "503", CodigoNCM = "7318.15.00", Unidade1 = "CX", Preco = 12.5,
                OutrasReferencias = new List<GalraRo.Produto.Contratos.OutrasReferenciasContract> { new GalraRo.Produto.Contratos.OutrasReferenciasContract { Referencia = "PAR-6-" + Guid.NewGuid().ToString("N") } } });
            // The extra reference ends in a new Guid on every run, so repeated runs never save the
            // same reference. Salvar returns the new code, which is read back here.
            var produto = Servico.ObterProduto(codigo);
            Assert.Equal("PARAFUSO 6MM", produto.Descricao);
            Assert.Equal("7318", produto.ClassificacaoFiscal);
            Assert.Single(produto.OutrasReferencias);

            // Class "T1", status "T" and unit "TU" are the tests' own rows.
            Assert.True(Servico.SalvarClasse(new ClasseContract { Codigo = "T1", Descricao = "CLASSE DE TESTES" }));
            Servico.SalvarStatusProdutos(new StatusProdutoContract { Codigo = "T", Descricao = "STATUS DE TESTES", Tipo = "A", PercentualComissao = 1.5 });
            // The saved status's commission is found again in the full status list.
            Assert.Equal(1.5, Servico.ListarStatusProdutos().Single(s => s.Codigo == "T").PercentualComissao);
            // The class is looked for in a page of 50, so T1 has to be among the first 50 classes.
            Assert.Equal("CLASSE DE TESTES", Servico.ListarClasses(new FiltrosListarClassesContract { NumeroPagina = 1, TamanhoPagina = 50 }).Entities.Single(c => c.Codigo == "T1").Descricao);

            // A unit is saved once: the second time it is already registered.
            for (var vez = 0; vez < 2; vez++)
                Servico.VerificarUnidadeCadastrada(new List<UnidadeMedidaContract> { new UnidadeMedidaContract { Sigla = "TU", Nome = "UNIDADE DE TESTES" } });
            // Two calls with the same unit leave one row in UNIDADE, checked by counting.
            Assert.Equal("1", OrcamentoServiceTests.Executar("select count(*) from UNIDADE where SIMBOLO = 'TU'"));
        }

        [Fact]
        public void EstoqueDoFenixESalvoNaFilial()
        {
            // Stock of 1001 at branch 01; QuantidadeDisponivel is a decimal, hence 10m.
            var estoque = new ServiceContext<IEstoqueService>().Service.Consultar(new FiltrosConsultarEstoqueContract { Codigo = "1001", CodigoFilial = "01", NumeroPagina = 1, TamanhoPagina = 10 }).Entities.Single();
            Assert.Equal("TINTA ACRILICA BRANCA 18L", estoque.Descricao);
            Assert.Equal(10m, estoque.QuantidadeDisponivel);

            // Branch "T2" is the tests' own.
            Assert.True(new ServiceContext<IEstoqueService>().Service.Salvar("3001", "T2"));
            // A branch stock created for T2 starts at 0.
            Assert.Equal(0.0, Servico.ListarFiliaisProduto("3001").Estoques.Single(e => e.CodigoFilial == "T2").Quantidade);
        }

        [Fact]
        public void PesquisaSemProdutoLevantaRegistroNaoEncontrado()
        {
            // An empty search is reported by an exception rather than an empty page.
            Assert.Throws<RegisterNotFoundException>(() => Servico.Listar(new FiltrosListarProdutosContract { Descricao = "NENHUM PRODUTO", NumeroPagina = 1, TamanhoPagina = 10 }));
        }
    }
}
