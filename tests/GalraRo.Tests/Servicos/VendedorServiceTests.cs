/*
 * Tests the salesperson service on seeded data. Log-in uses only the salesperson password and
 * returns the salesperson with branch and manager flag, but never the password. It also covers
 * listings by branch, name prefix, subordinates and related salespeople, and a password change
 * that refuses earlier passwords. Each use of Servico builds a new context with no credential.
 */
using System.Linq;
using GalraRo.Core.Exceptions;
using GalraRo.Spring.Services;
using GalraRo.Vendedor.Contratos;
using GalraRo.Vendedor.Servicos;
using Xunit;

namespace GalraRo.Tests.Servicos
{
    /// <summary>
    /// GalraRo.Vendedor.Servicos VendedorService through ServiceContext (see UsuarioServiceTests): the salespeople of the
    /// Fenix stand-in, their branches from FILIALCAD.
    /// </summary>
    public class VendedorServiceTests
    {
        private static IVendedorService Servico => new ServiceContext<IVendedorService>().Service;

        [Fact]
        public void AutenticarPelaSenhaDaOVendedorComSuaFilial()
        {
            // Only the password is sent, and the service finds the salesperson from it.
            var vendedor = Servico.Autenticar(new VendedorContract { SenhaVendedor = "1234" });

            Assert.Equal("000101", vendedor.Codigo);
            Assert.Equal("Loja Centro", vendedor.Filial);
            Assert.Equal(8, vendedor.OidFilial);
            Assert.True(vendedor.GerenciaOutrosVendedores);
            Assert.Contains("Senha do vendedor inválida.", Assert.Throws<DomainLayerException>(() => Servico.Autenticar(new VendedorContract { SenhaVendedor = "0000" })).Message);
        }

        [Fact]
        public void AutenticarNaoDevolveASenhaDoVendedor()
        {
            Assert.Null(Servico.Autenticar(new VendedorContract { SenhaVendedor = "1234" }).SenhaVendedor);
        }

        [Fact]
        public void ListasPorFilialSubordinadosERelacionados()
        {
            // The branch listing returns names in alphabetical order, with Filial combining the
            // branch code and name.
            Assert.Equal(new[] { "Ana Souza", "Carla Mendes" }, Servico.ListarPorFilial("01").Select(v => v.Nome));
            Assert.Equal("01 - Loja Centro", Servico.ListarPorFilial("01").First().Filial);
            Assert.Equal(new[] { "000102", "000103" }, Servico.ListarSubordinadosVendedor("000101").Select(v => v.Codigo));
            // Restricting subordinates to branch 01 drops one of the two.
            Assert.Equal(new[] { "000103" }, Servico.ListarSubordinadosVendedorPorFilial("000101", "01").Select(v => v.Codigo));
            Assert.Equal(new[] { "000101", "000103" }, Servico.ListarVendedoresRelacionados().Select(v => v.Codigo));
        }

        [Fact]
        public void ListarPorNomePeloInicioDoNomeComoGerente()
        {
            // A lowercase prefix finds exactly one salesperson.
            var vendedor = Servico.ListarPorNome("ana").Single();

            Assert.Equal("000101", vendedor.Codigo);
            Assert.True(vendedor.GerenciaOutrosVendedores);
        }

        [Fact]
        public void AlterarSenhaRecusaSenhaDoHistorico()
        {
            // Diego Rocha (seed, 000104) is the tests' own: each run starts from the password the last left.
            var atual = Servico.ListarPorNome("Diego").Single().SenhaVendedor;
            // Tick values make both passwords new on every run, so the history check never refuses
            // the first two changes.
            string primeira = "P" + System.DateTime.Now.Ticks, segunda = "S" + System.DateTime.Now.Ticks;

            Servico.AlterarSenha(atual, primeira);
            Servico.AlterarSenha(primeira, segunda);

            Assert.Equal(segunda, Servico.ListarPorNome("Diego").Single().SenhaVendedor);
            // Returning to the first password, which is now in the history, is refused with
            // DomainLayerException.
            Assert.Contains("Senha informada deve ser diferente das senhas já utilizadas", Assert.Throws<DomainLayerException>(() => Servico.AlterarSenha(segunda, primeira)).Message);
        }
    }
}
