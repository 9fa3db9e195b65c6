using System;
using System.Linq;
using GalraRo.Empresa.Contratos;
using GalraRo.Empresa.Servicos;
using GalraRo.Spring.Services;
using Xunit;

namespace GalraRo.Tests.Servicos
{
    /// <summary>
    /// GalraRo.Empresa IFilialService (GalraRo.Orcamento.Dominio FilialService) through ServiceContext (see UsuarioServiceTests): the
    /// branches of the Fenix stand-in and FILIALCAD, their look in web.ConfiguracaoFilial; GalraRo.Empresa
    /// IConcorrenteService (GalraRo.Empresa.Servicos ConcorrenteService): the competitors of CONCORRENTE_V.
    /// </summary>
    public class FilialServiceTests
    {
        private static IFilialService Servico => new ServiceContext<IFilialService>().Service;

        [Fact]
        public void FiliaisPorNomePorOidEPorCodigo()
        {
            Assert.Equal(new[] { "90", "01", "02", "03" }, Servico.ListarFiliais().Select(f => f.Codigo));
            Assert.Equal("Loja Norte", Servico.ObterFilial(9).Nome);
            Assert.Equal(10, Servico.ObterFilial("03").Oid);
            Assert.Null(Servico.ObterFilial("77"));
        }

        [Fact]
        public void ConfiguracaoSalvaVoltaNaConsulta()
        {
            Assert.Equal("#1f5fa8", Servico.ObterConfiguracao("01").Cor);

            // Branch code "T1" is the tests' own row.
            var cor = "#" + new Random().Next(0x1000000).ToString("x6");
            Servico.SalvarConfiguracao(new ConfiguracaoFilialContract { CodigoFilial = "T1", Cor = cor });

            Assert.Equal(cor, Servico.ObterConfiguracao("T1").Cor);
        }

        [Fact]
        public void ConcorrentesSemClassificacao()
        {
            // UTILIZAR_CONCORRENTE_POR_CLASSIFICACAO is not set: the competitors flagged 'N'.
            var concorrentes = new ServiceContext<IConcorrenteService>().Service.ListarConcorrentes();
            Assert.Contains(concorrentes, c => c.Codigo == 16802 && c.Nome == "DEPOSITO CONSTRUFORTE");
        }
    }
}
