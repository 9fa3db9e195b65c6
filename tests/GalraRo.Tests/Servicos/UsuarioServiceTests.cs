/*
 * Tests the user service against the seeded database and the Fenix layer. Log-in fills the
 * credential with the user, the branch and the branch settings, and log-off ends that session.
 * Tokens are bound to the IP they were issued for. Listings, group membership, permission
 * resolution and saved grid columns are also covered. Autenticar logs in the seeded TESTE user,
 * and Servico wraps a credential in a fresh context. Tests that change seeded data restore it in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Core.Exceptions;
using GalraRo.Core.Security.Credentials;
using GalraRo.Empresa.Contratos;
using GalraRo.Seguranca.Contratos;
using GalraRo.Seguranca.Servicos;
using GalraRo.Spring.Services;
using Xunit;

namespace GalraRo.Tests.Servicos
{
    /// <summary>
    /// GalraRo.Seguranca.Servicos UsuarioService through ServiceContext on App.config's Spring objects (those of
    /// examples/Servicos), the Fenix stand-in and the seed of database/servicos-seed.sql. App.config's
    /// Fenix is in test mode, where every new context is the configured user's (TESTE): so is the
    /// log-in's user.
    /// </summary>
    public class UsuarioServiceTests
    {
        /// <summary>
        /// Logs in through a context without a credential and returns the resulting credential.
        /// RelatorioServiceTests also calls it.
        /// </summary>
        internal static UserCredential Autenticar()
        {
            return new ServiceContext<IUsuarioService>().Service.Autenticar("TESTE", "teste", "TESTES", "127.0.0.1");
        }

        /// <summary>A call made in the session of the credential (one call per context).</summary>
        internal static IUsuarioService Servico(UserCredential credencial)
        {
            // A null credential gives a context with no session, which is how the token tests call
            // the service.
            return new ServiceContext<IUsuarioService>(credencial).Service;
        }

        [Fact]
        public void AutenticarAbreASessaoComAFilialDoUsuarioQueObterLeEFazerLogoffFecha()
        {
            var credencial = Autenticar();

            // The credential carries session data by key: the user oid, the branch code and the
            // branch configuration object.
            Assert.Equal(20, credencial.GetData<int>("OidUsuario"));
            Assert.Equal("01", credencial.GetData<string>("CodigoFilial"));
            Assert.Equal("#1f5fa8", credencial.GetData<ConfiguracaoFilialContract>("ConfiguracaoFilial").Cor);
            Assert.Equal("Loja Centro", Servico(credencial).Obter().Filial);

            // After log-off the same credential no longer has a session, so the next call fails
            // with GenericException.
            Servico(credencial).FazerLogoffUsuario(credencial);
            Assert.Throws<GenericException>(() => Servico(credencial).ObterEdicao(20));
        }

        [Fact]
        public void SenhaErradaLevantaAMensagemDoFenix()
        {
            // A wrong password surfaces as DomainLayerException carrying the Fenix message.
            var erro = Assert.Throws<DomainLayerException>(() => new ServiceContext<IUsuarioService>().Service.Autenticar("TESTE", "errada", "TESTES", "127.0.0.1"));

            Assert.Contains("Usuário ou senha inválidos.", erro.Message);
        }

        [Fact]
        public void TokenValeNoIpDeQuemAutenticouEDaOUsuario()
        {
            var servico = Servico(Autenticar());
            // The token is issued for one IP; below, validation succeeds from that IP and returns
            // null from any other.
            var token = servico.AutenticarGerarToken(new AutenticarContract { Usuario = "TESTE", Senha = "teste" }, "10.1.1.1");

            Assert.Null(token.Erro);
            Assert.Equal("Usuário de Testes", Servico(null).ValidarToken(token.Token, "10.1.1.1").Name);
            Assert.Null(Servico(null).ValidarToken(token.Token, "10.1.1.2"));
            Assert.Equal(20, Servico(null).ObterUsuarioPorToken(token.Token).Codigo);
            // A bad password throws nothing here. The error text comes back in Erro, without the
            // final period that Autenticar's message has.
            Assert.Equal("Usuário ou senha inválidos", Servico(null).AutenticarGerarToken(new AutenticarContract { Usuario = "TESTE", Senha = "x" }, "10.1.1.1").Erro);
        }

        [Fact]
        public void ListarFiltraPorNomeEGruposVemDoFenix()
        {
            var credencial = Autenticar();

            // The lowercase filter matches exactly one seeded user whose name is capitalised, so
            // the search ignores case.
            Assert.Equal("Gerente da Loja", Assert.Single(Servico(credencial).Listar("gerente", 1, 10).Entities).Nome);
            // The main groups and user 22's groups are both the two seeded groups, in code order.
            Assert.Equal(new[] { 30, 31 }, Servico(credencial).ListarGruposPrincipais().Select(g => g.Codigo));
            Assert.Equal(new[] { 30, 31 }, Servico(credencial).ListarGruposUsuario(22).Select(g => g.Codigo));
        }

        [Fact]
        public void SalvarGravaSenhaEGruposNoFenix()
        {
            var credencial = Autenticar();
            // Reads user 21's edit form; the same object is saved twice, first with the changes
            // and then with the original values.
            var edicao = Servico(credencial).ObterEdicao(21);
            Assert.Equal("Vendas", edicao.NomeGrupoPrincipal);

            try
            {
                edicao.Senha = "nova456";
                edicao.Modulos = null;
                // An entry flagged novo adds membership in group 31; the finally block sends the
                // same code flagged Excluido to remove it.
                edicao.Grupos = new List<UsuarioContract> { new UsuarioContract { Codigo = 31, novo = true } };
                Servico(credencial).Salvar(edicao);

                // The check is made by login name and confirms that the new password replaced the
                // old one.
                Assert.True(Servico(credencial).ValidarSenhaUsuario("VENDAS", "nova456"));
                Assert.False(Servico(credencial).ValidarSenhaUsuario("VENDAS", "vendas123"));
                Assert.Contains(31, Servico(credencial).ListarGruposUsuario(21).Select(g => g.Codigo));
            }
            finally
            {
                // Restoring the seeded password and group keeps later runs, and the site log-in
                // with this user, starting from the same data.
                edicao.Senha = "vendas123";
                edicao.Grupos = new List<UsuarioContract> { new UsuarioContract { Codigo = 31, Excluido = true } };
                Servico(credencial).Salvar(edicao);
            }
        }

        [Fact]
        public void PermissaoDoUsuarioVenceEASemRegistroVemDoGrupoPrincipal()
        {
            var credencial = Autenticar();
            // Permissions are read for user 20 in module ORCAMENTO. A user-level record wins; a
            // pair without one takes the main group's value.
            var permissoes = Servico(credencial).ListarPermissoes("ORCAMENTO", 20);

            Assert.True(permissoes.Single(p => p.SiglaFuncionalidade == "CLI" && p.SiglaAcao == "INC").Permitido);
            Assert.True(permissoes.Single(p => p.SiglaFuncionalidade == "CLI" && p.SiglaAcao == "ALT").Permitido);
            Assert.False(permissoes.Single(p => p.SiglaFuncionalidade == "DESC" && p.SiglaAcao == "CONC").Permitido);
            // For the same user and pair, the check returns true when the last argument is true
            // and null when it is false.
            Assert.True(Servico(credencial).UsuarioPermitidoFuncionalidadeAcao(20, "CLI", "ALT", true));
            Assert.Null(Servico(credencial).UsuarioPermitidoFuncionalidadeAcao(20, "CLI", "ALT", false));
        }

        [Fact]
        public void ColunasDaGridGravadasVoltamSelecionadas()
        {
            var credencial = Autenticar();
            // A GUID grid name keeps this run's saved columns apart from earlier runs.
            var nomeGrid = Guid.NewGuid().ToString("N");
            var colunas = new List<ColunaGridContract>
            {
                new ColunaGridContract { Nome = "Codigo", Selecionada = true },
                new ColunaGridContract { Nome = "Nome", Selecionada = false }
            };

            Servico(credencial).AtualizarGridUsuario(20, "TESTES", nomeGrid, colunas);
            var grid = Servico(credencial).ObterGridUsuario(20, "TESTES", nomeGrid);

            // Columns come back in the saved order with their flags, the unselected one included.
            Assert.Equal(new[] { "Codigo", "Nome" }, grid.Colunas.Select(c => c.Nome));
            Assert.Equal(new[] { true, false }, grid.Colunas.Select(c => c.Selecionada));
        }
    }
}
