/*
 * Calls the attendance service in process: it reads seeded contacts, toggles the read flag of one,
 * saves a new contact and asks for an unknown one. Servico builds a new ServiceContext on every
 * access, so nothing is held between calls within a test.
 */
using System;
using System.Linq;
using GalraRo.Cliente.Contratos.Atendimento;
using GalraRo.Cliente.Servicos;
using GalraRo.Core.Exceptions;
using GalraRo.Spring.Services;
using Xunit;

namespace GalraRo.Tests.Servicos
{
    /// <summary>
    /// GalraRo.Cliente.Servicos AtendimentoService through ServiceContext (see UsuarioServiceTests): the client contacts
    /// of HISTATECAD and their activities (TBATIVICAD) of the seed.
    /// </summary>
    public class AtendimentoServiceTests
    {
        private static IAtendimentoService Servico => new ServiceContext<IAtendimentoService>().Service;

        [Fact]
        public void ListaObtemLeESalvaContatos()
        {
            // Sorting by date returns contact 16302 ahead of 16301 for client 1001.
            Assert.Equal(new[] { 16302, 16301 }, Servico.Listar(new FiltrosListarAtendimentoContract { CodigoCliente = 1001, Ordenacao = OrdenacaoAtendimento.Data, TamanhoPagina = 10, NumeroPagina = 1 }).Entities.Select(a => a.Codigo));
            Assert.Equal(new[] { "VISITA", "VISITA TECNICA A OBRA" }, Servico.ListarAtividadesPorDescricao("visita").Select(a => a.Descricao));

            try
            {
                Servico.DefinirLeitura(16301, true);
                Assert.True(Servico.Obter(16301).Lido);
            }
            finally
            {
                // The read flag is set back in finally, so the seeded contact stays unread for
                // other tests and later runs.
                Servico.DefinirLeitura(16301, false);
            }

            // Client 1003's contacts are the tests' own.
            var texto = "Visita à obra " + Guid.NewGuid().ToString("N");
            // The GUID makes the text unique, so Single below finds exactly this run's contact
            // among those left by earlier runs.
            Servico.Salvar(new SalvarAtendimentoContract { CodigoCliente = 1003, CodigoAtividade = "03", CodigoMotivo = "03", CodigoVendedor = "000102", Contato = "ENGENHEIRO", Texto = texto });

            // A new contact is unread, so SomenteNaoLidos still includes it, and the seller,
            // client and activity names come back filled in from the codes that were saved.
            var salvo = Servico.Listar(new FiltrosListarAtendimentoContract { CodigoCliente = 1003, SomenteNaoLidos = true, TamanhoPagina = 100, NumeroPagina = 1 }).Entities.Single(a => a.Texto == texto);
            Assert.Equal("Bruno Lima", salvo.Vendedor);
            Assert.Equal("CONSTRUTORA HORIZONTE", salvo.Cliente);
            Assert.Equal("VISITA TECNICA A OBRA", salvo.Atividade);
        }

        [Fact]
        public void AtendimentoDesconhecidoNaoEAlterado()
        {
            // A Codigo on the contract asks for an update, and an unknown code is refused with an
            // exception instead of being inserted.
            Assert.Contains("Atendimento 999999 não encontrado", Assert.Throws<DomainLayerException>(() => Servico.Salvar(new SalvarAtendimentoContract { Codigo = 999999, CodigoCliente = 1001 })).Message);
            Assert.Contains("Atendimento 999999 não encontrado", Assert.Throws<DomainLayerException>(() => Servico.Obter(999999)).Message);
        }
    }
}
