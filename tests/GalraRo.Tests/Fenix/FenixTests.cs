using GalraRo.Core;
using GalraRo.Core.Exceptions;
using GalraRo.Integracao.Fenix;
using Newtonsoft.Json;
using Xunit;

namespace GalraRo.Tests.Fenix
{
    /// <summary>
    /// GalraRo.Integracao.Fenix as the program calls it, against the stand-in of the ERP (stubs/Fenix): fenixConfig in
    /// App.config sets test mode (each context logs in the configured user) and names the data file.
    /// </summary>
    public class FenixTests
    {
        /// <summary>A branch as the entities read it from Fenix's JSON.</summary>
        public class FilialFenix : ObjectBase
        {
            [JsonProperty("oid")]
            public int Oid { get; set; }

            [JsonProperty("filial")]
            public string Codigo { get; set; }
        }

        [Fact]
        public void LoginAbreSessaoDoUsuarioESenhaErradaLevantaErroDoDominio()
        {
            using (var contexto = new FenixContext())
            {
                // GalraRo.Orcamento.Dominio.Regras.Fenix UsuarioRules, then GalraRo.Orcamento.Dominio.Repositorio.Fenix UsuarioRepository.Obter on the session's "Usuario".
                Assert.True(contexto.FazerLoginUsuario("gerente", "gerente123"));
                dynamic usuario = contexto.ObterInstancia("Usuario");
                Assert.Equal("Gerente da Loja", (string)usuario.cNome);
                Assert.Equal("02", (string)usuario.ObterIDFilialUsuario());

                var erro = Assert.Throws<DomainLayerException>(() => contexto.FazerLoginUsuario("gerente", "errada"));
                Assert.Contains("Usuário ou senha inválidos", erro.Message);
            }
        }

        [Fact]
        public void FiliaisSaoListadasEmPaginasComOTotalDeLinhas()
        {
            using (var invoke = new InvokeContext(FenixSession.GetCurrent(), "Filial"))
            {
                var pagina = invoke.List<FilialFenix>((o, c) => o.BuscarLista(), 3, 2);

                Assert.Equal(4, pagina.RowsCount);
                Assert.Equal("90", Assert.Single(pagina.Entities).Codigo);
            }
        }

        [Fact]
        public void LogUsuarioDoObjetoVoltaComoDomainLayerException()
        {
            // GalraRo.Dominio.Repositorio.Fenix FilialRepository.ObterFilial(codigo): position on the branch, then read it.
            using (var invoke = new InvokeContext(FenixSession.GetCurrent(), "Filial"))
            {
                invoke.Call(i => i.DefinirValorPorCodigo("02"));
                Assert.Equal("Loja Norte", invoke.Read<string>(i => i.ObterNome()));

                var erro = Assert.Throws<DomainLayerException>(() => invoke.Call(i => i.DefinirValorPorCodigo("77")));
                Assert.Contains("Filial 77 não encontrada", erro.Message);
            }
        }
    }
}
