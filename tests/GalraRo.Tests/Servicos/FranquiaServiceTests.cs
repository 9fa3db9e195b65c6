/*
 * Lists a franchise's valid loads as an authenticated user. It checks that the seeded load comes
 * back with its sales area and product price, and that the listing writes exactly one access log
 * row for it. A franchise without loads must raise NenhumaCargaDisponivelFranquiaException.
 */
using System.Linq;
using GalraRo.Empresa.Franquia.Excecoes;
using GalraRo.Empresa.Franquia.Servicos;
using GalraRo.Spring.Services;
using Xunit;

namespace GalraRo.Tests.Servicos
{
    /// <summary>
    /// GalraRo.Empresa.Franquia.Servicos FranquiaService through ServiceContext (see UsuarioServiceTests): the seed's franchises, one
    /// of sales area 1 with load 1961, one of area 3 with none.
    /// </summary>
    public class FranquiaServiceTests
    {
        /// <summary>
        /// Counts log rows for this load, franchise and user with raw SQL, so the test compares the
        /// count before and after the call instead of relying on a total that grows each run.
        /// </summary>
        private static long Acessos() =>
            long.Parse(OrcamentoServiceTests.Executar("select count(*) from LogCargaFranquia where IDCargaFranquia = 1961 and CnpjFranquia = '33.444.555/0001-81' and RUsuario = 20"));

        [Fact]
        public void CargaValidaDaFranquiaListadaERegistradaFranquiaSemCargaLevantaExcecao()
        {
            var credencial = UsuarioServiceTests.Autenticar();
            var antes = Acessos();

            var carga = new ServiceContext<IFranquiaService>(credencial).Service.ListarCargasValidas("33.444.555/0001-81").Single(c => c.Codigo == 1961);
            Assert.Equal("Ferragens - lançamento", carga.Nome);
            Assert.Equal(1, carga.CodigoAreaVenda);
            Assert.Equal(39.9, carga.Produtos.Single(p => p.CodigoProduto == "1951").PrecoVenda);
            // Exactly one new row for one listing call.
            Assert.Equal(antes + 1, Acessos());

            Assert.Throws<NenhumaCargaDisponivelFranquiaException>(() => new ServiceContext<IFranquiaService>(credencial).Service.ListarCargasValidas("66.777.888/0001-81"));
        }
    }
}
