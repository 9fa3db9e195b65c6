using System;
using System.Configuration;
using System.IO;
using System.Linq;
using Common.Logging;
using Common.Logging.Simple;
using GalraRo.Empresa.Franquia.Library.Services;
using GalraRo.FranquiaApi;
using Newtonsoft.Json.Linq;
using Npgsql;
using Xunit;

// The tests share one database, the Spring objects and Common.Logging's LogManager.Adapter (swapped
// below): they run one at a time, as with -parallel none.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalraRo.Tests.Franquia
{
    /// <summary>
    /// The franchise load console's run (Galraro.Empresa.Franquia.Console Program -> GalraRo.Empresa.Franquia.Library CargaFranquiaService.DispararBuscaCargas) on
    /// the tests' Spring configuration, against the franchisor API replacement (stubs/FranquiaApi) started
    /// on franquia.baseAdress with its own data file, where each run gets a product reference and a
    /// supplier CNPJ of its own (the database is shared); FR-9001 updates the seed's product 1951.
    /// </summary>
    public class CargaFranquiaTests : IDisposable
    {
        private const string CnpjFranquia = "33.444.555/0001-81";
        private static readonly string Endereco = ConfigurationManager.AppSettings["franquia.baseAdress"];
        private readonly CapturingLoggerFactoryAdapter _log = new CapturingLoggerFactoryAdapter();
        private readonly ILoggerFactoryAdapter _logAnterior = LogManager.Adapter;

        public CargaFranquiaTests()
        {
            LogManager.Adapter = _log;
        }

        public void Dispose()
        {
            LogManager.Adapter = _logAnterior;
        }

        private static ServidorFranquia Api(Action<JObject> alterar)
        {
            var dados = JObject.Parse(File.ReadAllText("franquia-dados.json"));
            alterar(dados);
            var arquivo = Path.GetTempFileName();
            File.WriteAllText(arquivo, dados.ToString());
            var api = new ServidorFranquia(new Uri(Endereco).Port, arquivo, arquivo + ".entregas");
            api.Iniciar();
            return api;
        }

        private static object Consultar(string sql, string valor)
        {
            using (var conexao = new NpgsqlConnection("Server=127.0.0.1;Port=5432;Database=galraro;User Id=galraro;Password=galraro"))
            {
                conexao.Open();
                using (var comando = new NpgsqlCommand(sql, conexao))
                {
                    comando.Parameters.AddWithValue("valor", valor);
                    return comando.ExecuteScalar();
                }
            }
        }

        private bool Registrou(string mensagem) => _log.LoggerEvents.Any(e => e.RenderedMessage.EndsWith(mensagem));

        [Fact]
        public void CargaImportaProdutoNovoEExistenteFornecedorEstoqueEOferta()
        {
            var sufixo = (DateTime.Now.Ticks % 100000000000000).ToString("D14");
            var referencia = "FRQ-T" + sufixo;
            var cnpjFornecedor = string.Format("{0}.{1}.{2}/{3}-{4}", sufixo.Substring(0, 2), sufixo.Substring(2, 3), sufixo.Substring(5, 3), sufixo.Substring(8, 4), sufixo.Substring(12));
            var preco = 40 + int.Parse(sufixo.Substring(12)) / 100.0;

            using (Api(dados =>
            {
                foreach (var produto in dados["produtos"]) produto["CpfCnpjFornecedor"] = cnpjFornecedor;
                dados["produtos"][1]["Referencia"] = referencia;
                dados["fornecedores"][0]["CpfCnpj"] = cnpjFornecedor;
                dados["cargas"][0]["Produtos"][0]["PrecoVenda"] = preco;
            }))
            {
                Assert.True(new CargaFranquiaService().DispararBuscaCargas("FRANQUIA", "franquia123", Endereco, CnpjFranquia));

                // FR-9002 is new: one product of its reference, its stock at the four branches and the offer.
                var codigo = (string)Consultar("select max(CODPRO) from PRODUTOCAD where MODELO = @valor", referencia);
                Assert.Equal(1L, Consultar("select count(*) from PRODUTOCAD where MODELO = @valor", referencia));
                Assert.Equal(4L, Consultar("select count(*) from ITEMFILEST where CODPRO = @valor", codigo));
                Assert.Equal(1L, Consultar("select count(*) from PRODUTOPROMOCAO where CODIGOEXTERNO1 = @valor", codigo));
                // Its NCM's tax message code, through FranquiaService (RELACIONAMENTOFRANQUIA in the seed).
                Assert.Equal("M9", Consultar("select CM from PRODUTOCAD where CODPRO = @valor", codigo));
                // FR-9001 updated 1951 with the load's price; the supplier came from the API, saved as a
                // person that FORNECEDOR_R lists: the new product's supplier.
                Assert.Equal(preco, Consultar("select PRECOVEN from PRODUTOCAD where CODPRO = @valor", "1951"));
                Assert.Equal(1L, Consultar("select count(*) from PESSOA where IDENTIFICADOR = @valor", cnpjFornecedor));
                Assert.Equal(Consultar("select OID from PESSOA where IDENTIFICADOR = @valor", cnpjFornecedor), Consultar("select CODFOR from PRODUTOCAD where CODPRO = @valor", codigo));
                Assert.True(Registrou("Produto novo:  " + codigo));

                // The load was handed out once: a second run finds none and imports nothing.
                new CargaFranquiaService().DispararBuscaCargas("FRANQUIA", "franquia123", Endereco, CnpjFranquia);
                Assert.True(Registrou("Nenhuma carga válida encontrada para a franquia."));
                Assert.Equal(1L, Consultar("select count(*) from PRODUTOCAD where MODELO = @valor", referencia));
            }
        }

        /// <summary>A supplier that the API does not know stops the import: no blank supplier is saved, and no product points at one.</summary>
        [Fact]
        public void FornecedorQueAApiNaoTemParaACarga()
        {
            var pessoas = Consultar("select count(*) from PESSOA", "");
            var fornecedor1951 = Consultar("select CODFOR from PRODUTOCAD where CODPRO = @valor", "1951");
            var cnpjFornecedor = "98.765.432/" + (DateTime.Now.Ticks % 10000).ToString("D4") + "-10";

            using (Api(dados => { foreach (var produto in dados["produtos"]) produto["CpfCnpjFornecedor"] = cnpjFornecedor; }))
            {
                Assert.False(new CargaFranquiaService().DispararBuscaCargas("FRANQUIA", "franquia123", Endereco, CnpjFranquia));
                Assert.Equal(pessoas, Consultar("select count(*) from PESSOA", ""));
                Assert.Equal(fornecedor1951, Consultar("select CODFOR from PRODUTOCAD where CODPRO = @valor", "1951"));
            }
        }

        [Fact]
        public void SenhaErradaDaFranquiaNaoTrazCarga()
        {
            using (Api(dados => { }))
            {
                Assert.False(new CargaFranquiaService().DispararBuscaCargas("FRANQUIA", "errada", Endereco, CnpjFranquia));
                Assert.True(Registrou("Nenhuma carga válida encontrada para a franquia."));
                Assert.False(Registrou("Verificando unidades de medida."));
            }
        }
    }
}
