/*
 * Calls the client service in process against seeded data: searches, single loads, lookup lists,
 * credit panels, documents, purchases and credit history, plus a save that creates a client and
 * then changes it. Servico builds a fresh ServiceContext on every access. Consulta builds the
 * paged query dated today that the credit and document panels share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Cliente.Contratos;
using GalraRo.Cliente.Servicos;
using GalraRo.Core.Exceptions;
using GalraRo.Spring.Services;
using Xunit;

namespace GalraRo.Tests.Servicos
{
    /// <summary>
    /// GalraRo.Cliente.Servicos ClienteService through ServiceContext (see UsuarioServiceTests): the clients of the Fenix
    /// stand-in (search, load, save through GalraRo.Cliente.Regras's ClienteOrcamento, credit panels) and of the seed
    /// (categories, parameters, purchases, credit record and credit limit history).
    /// </summary>
    public class ClienteServiceTests
    {
        private static IClienteService Servico => new ServiceContext<IClienteService>().Service;

        private static PesquisaClienteConsultasPadraoContract Consulta(int codigoCliente) =>
            new PesquisaClienteConsultasPadraoContract { CodigoCliente = codigoCliente, DataReferencia = DateTime.Today, TamanhoPagina = 10, NumeroPagina = 1 };

        [Fact]
        public void PesquisaObtemEListasDoCliente()
        {
            // The lowercase name fragment matches two clients, which come back with 1002 ahead of
            // 1001.
            Assert.Equal(new[] { 1002, 1001 }, Servico.PesquisarClientes(new PesquisaClienteContract { Nome = "da silva", TamanhoPagina = 10, NumeroPagina = 1 }).Entities.Select(c => c.Codigo));

            var cliente = Servico.ObterCliente(1003);
            Assert.Equal("CONSTRUTORA HORIZONTE LTDA", cliente.RazaoSocial);
            Assert.Equal(4106902, cliente.CodigoCidade);
            Assert.Equal("PR", cliente.SiglaUf);

            Assert.Equal(new[] { "CONSTRUTORA", "CONSUMIDOR FINAL", "REVENDA" }, Servico.ListarSegmentos().Select(s => s.Nome));
            Assert.Equal(new[] { "ATACADO", "VAREJO" }, Servico.ListarCategorias().Select(c => c.Nome));
            // A 14-digit company tax number requires an e-mail, while an individual's 11-digit
            // number does not.
            Assert.True(Servico.ObrigatorioInformarEmail("11.444.777/0001-61"));
            Assert.False(Servico.ObrigatorioInformarEmail("529.982.247-25"));
        }

        [Fact]
        public void PaineisDeCreditoEDocumentosDoFenix()
        {
            Assert.Equal(100m, Assert.Single(Servico.ConsultarCreditos(Consulta(1001)).Entities).CreditoDisponivel);
            Assert.Equal(5000.0, Servico.ConsultarLimiteCredito(Consulta(1001)).Limite);
            Assert.Equal("LIBERADO", Servico.ConsultarFichaFinanceira(Consulta(1001)).Credito);
            Assert.Equal(2, Servico.ConsultarAcompanhamento(Consulta(1001)).Entities.Count());

            var documentos = Servico.PesquisarDocumentos(Consulta(1001));
            Assert.Equal(2, documentos.Documentos.Count);
            Assert.Equal(700.0, documentos.TotalValorDocumento);
            // The comparison is to two decimal places: the final total adds 7.35 to the 700.0 face
            // value of the two documents.
            Assert.Equal(707.35, documentos.TotalFinal, 2);
        }

        [Fact]
        public void SalvarCriaOClienteNoFenixEAlteraOExistente()
        {
            // CriarCliente hands out a blank contract, which the lines below fill in before
            // saving.
            var contrato = Servico.CriarCliente();
            contrato.Nome = "PEDRO ALVES";
            contrato.CpfCnpj = "390.533.447-05";
            contrato.Telefone = "(11) 3333-2000";
            contrato.Endereco = "RUA AURORA";
            contrato.NumeroEndereco = "10";
            contrato.Bairro = "CENTRO";
            contrato.CodigoCidade = 3550308;
            contrato.CodigoSegmento = 1402;
            contrato.Classificacoes = new List<int> { 21212 };

            var salvo = Servico.Salvar(contrato);

            // A new client receives a code above the seeded 1001 to 1003, and the city name is
            // filled in from CodigoCidade.
            Assert.True(salvo.Codigo > 1003);
            Assert.Equal("SAO PAULO", salvo.NomeCidade);
            Assert.Equal(salvo.Codigo, Assert.Single(Servico.PesquisarClientes(new PesquisaClienteContract { CpfCnpj = "390.533.447-05", TamanhoPagina = 10, NumeroPagina = 1 }).Entities).Codigo);

            salvo.Telefone = "(11) 98888-2000";
            // Saving a contract that already has a code updates that client and returns the new
            // phone.
            Assert.Equal("(11) 98888-2000", Servico.Salvar(salvo).Telefone);
            // The segment survives the second save even though only the phone was changed.
            Assert.Equal(1402, Servico.ObterCliente(salvo.Codigo).CodigoSegmento);
        }

        [Fact]
        public void ClienteDesconhecidoLevantaAMensagemDoFenix()
        {
            Assert.Contains("Cliente 9999 não encontrado.", Assert.Throws<DomainLayerException>(() => Servico.ObterCliente(9999)).Message);
            // Code 0 gives null, while passing true as well returns an object whose code is 0.
            Assert.Null(Servico.ObterCliente(0));
            Assert.Equal(0, Servico.ObterCliente(0, true).Codigo);
            // Client 1002 has no documents, and an empty result is raised as an exception that
            // carries the message.
            Assert.Equal("Nenhum registro encontrado.", Assert.Throws<DomainLayerException>(() => Servico.PesquisarDocumentos(Consulta(1002))).Message);
        }

        [Fact]
        public void ComprasFichaDeCrediarioEHistoricoDoLimiteDoBanco()
        {
            var compras = Servico.ListarCompras(new ListarComprasContract { CodigoCliente = 1002, TamanhoPagina = 10, NumeroPagina = 1 }).Entities;
            // The descriptions are sorted before comparing, so the order the list comes back in is
            // not checked.
            Assert.Equal(new[] { "MASSA CORRIDA 25KG", "TINTA ACRILICA BRANCA 18L" }, compras.Select(c => c.DescricaoProduto).OrderBy(d => d));
            Assert.All(compras, c => Assert.Equal("Ana Souza", c.NomeVendedor));
            // RowsCount counts all 2 rows even though the page size is 1.
            Assert.Equal(2, Servico.ListarUltimasCompras(new ListarUltimasComprasContract { CodigoCliente = 1002, TamanhoPagina = 1 }).RowsCount);

            var ficha = Servico.ListarFichaCrediario(1001);
            Assert.Equal(3200.0, ficha.Single(f => f.Descricao == "Renda mensal").Valor);
            Assert.Equal("Professora", ficha.Single(f => f.Descricao == "Profissão").Texto);

            // The first entry, 5000, equals the current limit that ConsultarLimiteCredito reports
            // for the same client.
            Assert.Equal(new[] { 5000.0, 3000.0 }, Servico.ListarHistoricoLimiteCredito(new ListarHistoricoLimiteCreditoContract { CodigoCliente = 1001, TamanhoPagina = 10, NumeroPagina = 1 }).Entities.Select(h => h.Limite));
        }
    }
}
