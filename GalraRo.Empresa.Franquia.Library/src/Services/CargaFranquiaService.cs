/*
 * Imports a franchise's product loads from a remote web API into the local system.
 * DispararBuscaCargas gets a token from SegurancaService and fetches the valid loads for a CNPJ.
 * It then authenticates against the local user service and, for each load, refreshes reference
 * data (units, product classes, fiscal classifications and statuses) before saving each product,
 * its supplier and its offers through ProdutoServiceWS. Each remote fetch builds its own
 * HttpClient on the franquia.baseAdress setting, blocks on the result, screens the body with
 * ConvertionService, and logs and swallows its own exceptions. The import stops and returns false
 * at the first product or supplier that fails.
 */
using Common.Logging;
using GalraRo.Core.Security.Credentials;
using GalraRo.Data.Pagging;
using GalraRo.Empresa.Franquia.Contratos;
using GalraRo.Empresa.Franquia.Servicos;
using GalraRo.Entidades.Comum;
using GalraRo.Fiscal.Contratos;
using GalraRo.Fornecedor.Contratos;
using GalraRo.Fornecedor.Servicos;
using GalraRo.Produto.Contratos;
using GalraRo.Produto.Contratos.Preco;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using GalraRo.Core;
using GalraRo.Comum.Contratos;
using GalraRo.Core.Exceptions;
using GalraRo.Seguranca.Servicos;
using GalraRo.Spring;
using Galraro.Empresa.Franquia.Library.Services;

namespace GalraRo.Empresa.Franquia.Library.Services
{
    public class CargaFranquiaService
    {
        private ILog _logger;

        /// <summary>
        /// The logger is created on the first read and then reused by every method of this
        /// instance.
        /// </summary>
        public ILog Logger
        {
            get
            {
                return this._logger ??
                       (this._logger = LogManager.GetLogger<CargaFranquiaService>());
            }
        }

        #region private

        /// <summary>
        /// Asks the API for the loads of the franchise with the given CNPJ. Returns null when the
        /// request fails, the status is not a success, the body carries an Error key or anything
        /// throws, and DispararBuscaCargas treats that null as no valid loads.
        /// </summary>
        private IList<CargaContract> ObterCargasValidas(string token, string cnpj)
        {
            IList<CargaContract> cargas = null;
            using (var client = new HttpClient())
            {
                try
                {
                    Logger.Info(String.Format("Data/hora:{0} Verificando cargas válidas.", DateTime.Now.ToString()));

                    // Configure o endereço base
                    var baseAdress = ConfigurationManager.AppSettings["franquia.baseAdress"];
                    // A missing setting gives a null string, which makes the Uri constructor
                    // throw; the catch below logs it and the method returns null.
                    client.BaseAddress = new Uri(baseAdress);

                    // Only the token is URL-encoded; the CNPJ goes into the query as given. The
                    // leading slash makes the path resolve from the root of the base address.
                    var response = client.GetAsync(String.Format("/api/empresa/franquia/cargas?token={0}&cnpjFranquia={1}",
                                                                 HttpUtility.UrlEncode(token), cnpj)).Result;
                    string result = null;
                    // A non-success status leaves result null, so nothing is parsed and null is
                    // returned without any error being logged.
                    if (response != null && response.IsSuccessStatusCode)
                    { result = response.Content.ReadAsStringAsync().Result; }

                    if (result != null)
                    {
                        // A body that is a JSON object with an Error key is rejected; an array or
                        // any other shape goes to the deserializer.
                        if (VerificaDeserialize(result))
                            cargas = JsonConvert.DeserializeObject<List<CargaContract>>(result);
                    }
                }
                catch (Exception e)
                {
                    // Only the exception message is logged, not its stack trace.
                    this.Logger.Error(e.Message);
                }

                return cargas;
            }
        }

        /// <summary>
        /// Returns null when the call fails, the status is not a success or the body carries an
        /// "Error" key. The caller then stops the import.
        /// </summary>
        private GalraRo.Produto.Contratos.ProdutoContract ObterProdutos(string token, String codigo)
        {
            GalraRo.Produto.Contratos.ProdutoContract produtos = null;
            using (var client = new HttpClient())
            {
                try
                {
                    Logger.Info(String.Format("Data/hora:{0} Buscando dados do produto {1}", DateTime.Now.ToString(), codigo));

                    // Configure o endereço base
                    var baseAdress = ConfigurationManager.AppSettings["franquia.baseAdress"];
                    client.BaseAddress = new Uri(baseAdress);

                    // The product code is placed in the path without encoding.
                    var response = client.GetAsync(String.Format("/api/produto/{0}?token={1}",
                                                                 codigo, HttpUtility.UrlEncode(token))).Result;
                    string result = null;
                    if (response != null && response.IsSuccessStatusCode)
                    { result = response.Content.ReadAsStringAsync().Result; }

                    if (result != null)
                    {
                        if (VerificaDeserialize(result))
                            produtos = JsonConvert.DeserializeObject<GalraRo.Produto.Contratos.ProdutoContract>(result);
                    }
                }
                catch (Exception e)
                {
                    this.Logger.Error(e.Message);
                }

                return produtos;
            }
        }
        /// <summary>
        /// Returns null when the call fails, the status is not a success or the body carries an
        /// "Error" key. The caller then stops the import.
        /// </summary>
        private FornecedorContract ObterFornecedor(string token, String cnpj)
        {
            FornecedorContract fornecedor = null;
            using (var client = new HttpClient())
            {
                try
                {
                    Logger.Info(String.Format("Data/hora:{0} Buscando dados do fornecedor {1}", DateTime.Now.ToString(), cnpj));

                    // Configure o endereço base
                    var baseAdress = ConfigurationManager.AppSettings["franquia.baseAdress"];
                    client.BaseAddress = new Uri(baseAdress);

                    var response = client.GetAsync(String.Format("/api/fornecedor/obterporcpfcnpj?token={0}&numeroCpfCnpj={1}",
                                                                 HttpUtility.UrlEncode(token), cnpj)).Result;
                    string result = null;
                    if (response != null && response.IsSuccessStatusCode)
                    { result = response.Content.ReadAsStringAsync().Result; }

                    if (result != null)
                    {
                        if (VerificaDeserialize(result))
                            fornecedor = JsonConvert.DeserializeObject<FornecedorContract>(result);
                    }
                }
                catch (Exception e)
                {
                    this.Logger.Error(e.Message);
                }

                return fornecedor;
            }
        }
        /// <summary>
        /// Looks the supplier up through the IFornecedorService resolved from ObjectFactory. Any
        /// exception, including a failure to resolve the service, is read as supplier not found and
        /// yields null, which sends the caller to the remote API.
        /// </summary>
        private FornecedorContract ObterFornecedorPorCnpj(string cnpj)
        {
            try
            {
                var fornecedorService = ObjectFactory.GetObject<IFornecedorService>();
                return fornecedorService.ObterPorCpfCnpj(cnpj);
            }
            catch (Exception)
            {
                this.Logger.Info(String.Format("Data/hora:{0} Fornecedor não encontrado.", DateTime.Now.ToString()));
                return null;
            }
        }

        /// <summary>
        /// Fetches the offer groups valid for a product and franchise, and applies promotions
        /// locally. codigoProduto is the remote reference used in the query, and codigoProdutoNovo
        /// is the local code returned by AtualizarProduto. Returns the parsed list, or null on
        /// failure.
        /// </summary>
        private IList<OfertaProdutoContract> ObterOferta(string token, string codigoProduto, string cnpjFranquia, string codigoProdutoNovo)
        {
            IList<OfertaProdutoContract> cargas = null;
            using (var client = new HttpClient())
            {
                try
                {
                    Logger.Info(String.Format("Data/hora:{0} Verificar ofertas.", DateTime.Now.ToString()));

                    // Configure o endereço base
                    var baseAdress = ConfigurationManager.AppSettings["franquia.baseAdress"];
                    client.BaseAddress = new Uri(baseAdress);

                    var response = client.GetAsync(String.Format("api/empresa/franquia/listargruposofertasvalidas?token={0}&codigoProduto={1}&numeroCpfCnpjFranquia={2}", 
                                                                 HttpUtility.UrlEncode(token), codigoProduto, cnpjFranquia)).Result;
                    string result = null;
                    if (response != null && response.IsSuccessStatusCode)
                    { result = response.Content.ReadAsStringAsync().Result; }

                    if (result != null)
                    {
                        if (VerificaDeserialize(result))
                        {
                            cargas = JsonConvert.DeserializeObject<List<OfertaProdutoContract>>(result);

                            foreach (var carga in cargas)
                            {
                                // An entry counts as current when DateTime.Now.GetWithoutTime()
                                // falls between DataInicial and DataFinal, with both bounds
                                // inclusive.
                                if (carga.DataInicial <= DateTime.Now.GetWithoutTime() &&
                                    carga.DataFinal >= DateTime.Now.GetWithoutTime())
                                {
                                    // Faz a atualização da promoção.
                                    var produtoService = new ProdutoServiceWS();
                                    produtoService.AtualizarPromocao(cargas, codigoProdutoNovo);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    this.Logger.Error(e.Message);
                }
            }

            return cargas;
        }

        /// <summary>
        /// Delegates the Error-key check to a new ConvertionService. Malformed JSON throws from
        /// there, and each caller's catch turns that into a null result.
        /// </summary>
        private bool VerificaDeserialize(string result)
        {
            var convertionService = new ConvertionService();
            return convertionService.VerificaDeserialize(result);
        }

        /// <summary>
        /// Fetches all units of measure and returns null on any failure, in which case
        /// DispararBuscaCargas skips the unit check for that load.
        /// </summary>
        private IList<UnidadeMedidaContract> ObterUnidades(string token)
         {
            IList<UnidadeMedidaContract> unidades = null;
            using (var client = new HttpClient())
            {
                try
                {
                    Logger.Info(String.Format("Data/hora:{0} Verificando unidades de medida.", DateTime.Now.ToString()));

                    // Configure o endereço base
                    var baseAdress = ConfigurationManager.AppSettings["franquia.baseAdress"];
                    client.BaseAddress = new Uri(baseAdress);

                    var response = client.GetAsync(String.Format("api/comum/unidadesmedida?token={0}",
                                                                 HttpUtility.UrlEncode(token))).Result;
                    string result = null;
                    if (response != null && response.IsSuccessStatusCode)
                    { result = response.Content.ReadAsStringAsync().Result; }

                    if (result != null)
                     {
                        if (VerificaDeserialize(result))
                            unidades = JsonConvert.DeserializeObject<List<UnidadeMedidaContract>>(result);
                     }
                 }
                catch (Exception e)
                 {
                    this.Logger.Error(e.Message);
                 }
            }
            return unidades;
        }

        /// <summary>
        /// Returns whatever SegurancaService.Autenticar gives, which is null when the login does
        /// not succeed.
        /// </summary>
        private string ObterToken(string usuario, string senha, string baseAdress)
        {
            var token = string.Empty;
            SegurancaService segurancaService = new SegurancaService();
            token = segurancaService.Autenticar(usuario, senha, baseAdress);

            return token;
        }

        /// <summary>
        /// Returns false on any failure, and true when every load has been imported.
        /// </summary>
        public bool DispararBuscaCargas(string usuario, string senha, string baseAdress, string cnpj)
        {
            var e = false;
            // The token is requested from the baseAdress argument, while every data request below
            // uses the franquia.baseAdress setting instead.
            string token = ObterToken(usuario, senha, baseAdress);
            IList<CargaContract> cargas;

            Galraro.Empresa.Franquia.Library.Services.LogService logService = new LogService();

            cargas = ObterCargasValidas(token, cnpj);

            // Null covers both an absent result and a failed request. An empty list passes this
            // check, and the method then returns true without importing anything.
            if (cargas == null)
            {
                Logger.Info(String.Format("Data/hora:{0} Nenhuma carga válida encontrada para a franquia.", 
                                           DateTime.Now.ToString()));
                return false;
            }

            try
            {
                // Logs into the local database with the FenixConfig credentials. Any exception
                // here aborts the import with false before anything is written.
                var usuarioService = ObjectFactory.GetObject<IUsuarioService>();
                var credencial = usuarioService.Autenticar(FenixConfig.Usuario, FenixConfig.Senha, FenixConfig.Estacao, string.Empty);
            }
            catch (Exception)
            {
                Logger.Info(String.Format("Data/hora:{0} Falha na autenticação no banco local.",
                                           DateTime.Now.ToString()));

                return false;
            }

            Console.WriteLine("Início da importação da carga - " + DateTime.Now.ToString());
            Console.WriteLine("Aguarde...");

            // The reference data is refreshed again inside each load, so three loads cause three
            // rounds of unit, class, fiscal and status requests.
            foreach (CargaContract carga in cargas)
            {
                try
                {
                    IList<UnidadeMedidaContract> unidades = ObterUnidades(token);
                    if (unidades != null)
                    {
                        var produtoService = new ProdutoServiceWS();
                        produtoService.VerificarUnidadeCadastrada(unidades);
                    }

                    // Each of these calls saves what it receives locally. A failure in any of them
                    // is logged inside that call, and the import continues.
                    var classesProduto = ObterClassesProdutos(token);
                    var classificacaoFiscal = ObterClassificacaoFiscal(token);
                    var statusProduto = ObterStatusProdutos(token);

                    IList<ProdutoCargaContract> produtos = carga.Produtos;
                    // A load whose Produtos is null throws here; the outer catch logs it and the
                    // method returns false.
                    if (produtos.Count > 0)
                    {
                        foreach (ProdutoCargaContract produtoCarga in produtos)
                        {
                            string codigoRef = produtoCarga.CodigoProduto;
                            // A failing product lookup ends the whole import with false, and the
                            // products and loads already saved stay in place.
                            var contratoProduto = ObterProdutos(token, codigoRef);
                            if (contratoProduto == null)
                                return false;

                            // Prices from the load override those in the fetched product record
                            // only when they are present.
                            if (produtoCarga.PrecoVenda.HasValue)
                                contratoProduto.Preco = produtoCarga.PrecoVenda.Value;

                            if (produtoCarga.PrecoCompra.HasValue)
                                contratoProduto.PrecoCompra = produtoCarga.PrecoCompra.Value.ToDouble();

                            var produtoService = new ProdutoServiceWS();

                            try
                            {
                                // Verifica se produto já existe.
                                var codigoProduto = produtoService.VerificarProdutoExistente(contratoProduto.Referencia);

                                //ATUALIZAÇÃO DO FORNECEDOR
                                var cnpjFornecedor = contratoProduto.CpfCnpjFornecedor;
                                // A null or empty supplier CNPJ skips supplier handling entirely
                                // and leaves CodigoFornecedor as fetched.
                                if (!String.IsNullOrEmpty(cnpjFornecedor))
                                {
                                    // Verifica se o fornecedor já existe
                                    var fornecedor = ObterFornecedorPorCnpj(cnpjFornecedor);
                                    // The local store is tried first, and the remote API is called
                                    // only when the supplier is missing locally.
                                    if (fornecedor == null)
                                    {
                                        // Busca dados do fornecedor no WS
                                        fornecedor = ObterFornecedor(token, cnpjFornecedor);
                                        if (fornecedor == null)
                                            return false;

                                        // Cadastra o fornecedor localmente
                                        try
                                        {
                                            // The remote supplier's Codigo is set to 0 before
                                            // saving. The contract returned by SalvarFornecedor
                                            // then replaces it, so the product below receives the
                                            // code from the local save.
                                            fornecedor.Codigo = 0;
                                            fornecedor = produtoService.SalvarFornecedor(fornecedor);
                                        }
                                        catch (Exception ex)
                                        {
                                            this.Logger.Error(ex.Message);
                                            return false;
                                        }
                                        Logger.Info(String.Format("Data/hora:{0} Fornecedor cadastrado: CNPJ {1}",
                                                                       DateTime.Now.ToString(), cnpjFornecedor));
                                    }
                                    // Seta o código do fornecedor para o produto.
                                    contratoProduto.CodigoFornecedor = fornecedor.Codigo.ToString();
                                }

                                // An empty codigoProduto means VerificarProdutoExistente found no
                                // local product with this Referencia.
                                if (String.IsNullOrEmpty(codigoProduto)) // Não existe, é um produto novo.
                                {
                                    // Clearing Codigo makes the first AtualizarProduto below run
                                    // without a local code.
                                    contratoProduto.Codigo = null;

                                    // A new product flagged Excluido gets availability 21085, the
                                    // same value AtualizarDisponibilidade puts in a Categoria.
                                    if (produtoCarga.Excluido.HasValue && produtoCarga.Excluido.HasValue && produtoCarga.Excluido.Value == true)
                                    {
                                        // Excluindo o produto não deve ser disponível para venda
                                        contratoProduto.CodigoDisponibilidade = 21085;
                                    }
                                }
                                else  // Atualização.
                                {
                                    contratoProduto.Codigo = codigoProduto;
                                    // Produto existente no estoque.
                                    if (produtoCarga.Excluido.HasValue && produtoCarga.Excluido.HasValue && produtoCarga.Excluido.Value == true)
                                    {
                                        // An existing excluded product gets that availability only
                                        // when VerificarEstoqueDisponivelFiliais returns false;
                                        // otherwise its availability stays as fetched.
                                        if (!produtoService.VerificarEstoqueDisponivelFiliais(codigoProduto))
                                        {
                                            contratoProduto.CodigoDisponibilidade = 21085;
                                        }
                                    }
                                }

                                // Atualiza o produto.
                                try
                                {
                                    // A RegisterNotFoundException leaves CodigoMensagem as
                                    // received from the API. Other exceptions reach the catch
                                    // below and end the import with false.
                                    contratoProduto.CodigoMensagem = BuscarCodigoMensagem(contratoProduto.CodigoNCM);
                                }
                                catch (RegisterNotFoundException){}

                                string codigo = produtoService.AtualizarProduto(contratoProduto);

                                // A new product's first save returns its new code, which is set on
                                // the contract before a second save. For example, a new product
                                // saved as code X is saved once more with Codigo X, while an
                                // existing product is saved only once.
                                if (String.IsNullOrEmpty(codigoProduto))
                                {
                                    contratoProduto.Codigo = codigo;
                                    codigo = produtoService.AtualizarProduto(contratoProduto);
                                }

                                // An empty code from the last save ends the import with false.
                                if (String.IsNullOrEmpty(codigo))
                                    return false;

                                var mensagem = "Produto atualizado :";
                                // Atualizar estoque para novos produtos.
                                if (String.IsNullOrEmpty(codigoProduto))
                                {
                                    mensagem = "Produto novo: ";

                                    // Only new products go through AtualizarEstoque; updated
                                    // products keep their stock as it is.
                                    produtoService.AtualizarEstoque(codigo);
                                }

                                Logger.Info(String.Format("Data/hora:{0} {1} {2}", DateTime.Now.ToString(), mensagem, codigo));

                                // Atualiza as ofertas do produto novo.
                                var ofertas = ObterOferta(token, produtoCarga.CodigoProduto, cnpj, codigo);
                            }
                            catch (Exception ex)
                            {
                                this.Logger.Error(ex.Message);
                                return false;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.Logger.Error(ex.Message);
                    return false;
                }

                // Logged after each load, not once at the end.
                Logger.Info(String.Format("Data/hora:{0} Fim da importação de cargas.", DateTime.Now.ToString()));
            }

            Console.WriteLine("Fim da importação da carga - " + DateTime.Now.ToString());
            // Reached only when every load and product went through without an early return.
            e = true;

            return e;
        }

        /// <summary>
        /// Requests page 1 with a page size of 5000 and saves each fiscal classification through
        /// AtualizarClassificacaoFiscal. Entries beyond that first page are never requested.
        /// </summary>
        private PageMessage<ClassificacaoFiscalContract> ObterClassificacaoFiscal(string token)
        {
            PageMessage<ClassificacaoFiscalContract> classificacaoFiscal = null;

            using (var client = new HttpClient())
            {
                try
                {
                    // Busca os dados.
                    Logger.Info(String.Format("Data/hora:{0} Verificando classificação fiscal.",
                                              DateTime.Now.ToString()));

                    // Configure o endereço base
                    var baseAdress = ConfigurationManager.AppSettings["franquia.baseAdress"];
                    client.BaseAddress = new Uri(baseAdress);

                    var response = client.GetAsync(String.Format("api/fiscal/classificacoes?token={0}&NumeroPagina={1}&TamanhoPagina={2}",
                                                                 HttpUtility.UrlEncode(token),
                                                                 1, 5000)).Result;
                    string result = null;
                    if (response != null && response.IsSuccessStatusCode)
                    { result = response.Content.ReadAsStringAsync().Result; }

                    if (result != null)
                    {
                        if (VerificaDeserialize(result))
                        {
                            classificacaoFiscal = JsonConvert.DeserializeObject<PageMessage<ClassificacaoFiscalContract>>(result);

                            // A null Entities throws and is logged by the catch, but the page
                            // object was already assigned and is still returned.
                            foreach (var classificacoes in classificacaoFiscal.Entities)
                            {
                                var produtoService = new ProdutoServiceWS();
                                produtoService.AtualizarClassificacaoFiscal(classificacoes);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    this.Logger.Error(e.Message);
                }

                return classificacaoFiscal;
            }
        }

        /// <summary>
        /// Requests page 1 with a page size of 5000 and saves each product class through
        /// AtualizarClasse. Entries beyond that page are never requested.
        /// </summary>
        private PageMessage<ClasseContract> ObterClassesProdutos(string token)
        {
            PageMessage<ClasseContract> classesProdutos = null;

            using (var client = new HttpClient())
            {
                try
                {
                    // Busca os dados.
                    Logger.Info(String.Format("Data/hora:{0} Verificando classes de produtos",
                                              DateTime.Now.ToString()));

                    // Configure o endereço base
                    var baseAdress = ConfigurationManager.AppSettings["franquia.baseAdress"];
                    client.BaseAddress = new Uri(baseAdress);

                    var response = client.GetAsync(String.Format("api/produto/classes?token={0}&NumeroPagina={1}&TamanhoPagina={2}",
                                                                 HttpUtility.UrlEncode(token),
                                                                 1, 5000)).Result;
                    string result = null;
                    if (response != null && response.IsSuccessStatusCode)
                    { result = response.Content.ReadAsStringAsync().Result; }

                    if (result != null)
                    {
                        if (VerificaDeserialize(result))
                        {
                            classesProdutos = JsonConvert.DeserializeObject<PageMessage<ClasseContract>>(result);

                            foreach (var classe in classesProdutos.Entities)
                            {
                                var produtoService = new ProdutoServiceWS();
                                produtoService.AtualizarClasse(classe);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    this.Logger.Error(e.Message);
                }

                return classesProdutos;
            }
        }

        /// <summary>
        /// Fetches the full status list without paging and saves each status locally.
        /// </summary>
        private List<StatusProdutoContract> ObterStatusProdutos(string token)
        {
            List<StatusProdutoContract> statusProdutos = null;

            using (var client = new HttpClient())
            {
                try
                {
                    // Busca os dados.
                    Logger.Info(String.Format("Data/hora:{0} Verificando status de produtos",
                                              DateTime.Now.ToString()));

                    // Configure o endereço base
                    var baseAdress = ConfigurationManager.AppSettings["franquia.baseAdress"];
                    client.BaseAddress = new Uri(baseAdress);

                    var response = client.GetAsync(String.Format("api/produto/status?token={0}",
                                                                 HttpUtility.UrlEncode(token))).Result;
                    string result = null;
                    if (response != null && response.IsSuccessStatusCode)
                    { result = response.Content.ReadAsStringAsync().Result; }

                    if (result != null)
                    {
                        if (VerificaDeserialize(result))
                        {
                            statusProdutos = JsonConvert.DeserializeObject<List<StatusProdutoContract>>(result);

                            foreach (var status in statusProdutos)
                            {
                                // A new ProdutoServiceWS is created for each status saved.
                                var produtoService = new ProdutoServiceWS();
                                produtoService.AtualizarStatusProdutos(status);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    this.Logger.Error(e.Message);
                }

                return statusProdutos;
            }
        }

        /// <summary>
        /// Builds a Categoria carrying availability code 21085, the value that DispararBuscaCargas
        /// also assigns directly to CodigoDisponibilidade.
        /// </summary>
        private Categoria AtualizarDisponibilidade()
        {
            var disponibilidade = new Categoria();

            disponibilidade.Codigo = 21085;

            return disponibilidade;
        }

        /// <summary>
        /// Resolves IFranquiaService from ObjectFactory on every call and maps a null or empty
        /// result to an empty string, so CodigoMensagem is then set to empty rather than null.
        /// </summary>
        private String BuscarCodigoMensagem(String codigoNCM)
        {
            var franquiaService = ObjectFactory.GetObject<IFranquiaService>();
            var codigoMensagem = franquiaService.BuscarCodigoMensagem(codigoNCM);
            return !string.IsNullOrEmpty(codigoMensagem) ? codigoMensagem : string.Empty;

        }

        #endregion
    }
}
