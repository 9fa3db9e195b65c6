// A small working replacement, written for GalraRo, of the franchisor's web API, which cannot be had:
// an HTTP/JSON server on 127.0.0.1 that answers the paths the franchise load console (Galraro.Empresa.Franquia.Console -> GalraRo.Empresa.Franquia.Library
// CargaFranquiaService, SegurancaService) calls, from its own data file (franquia-dados.json):
//   POST /api/seguranca/autenticar {Usuario, Senha}      a token (TokenUsuarioContract) for a right user and
//                                                         password, else Erro
//   GET  /api/empresa/franquia/cargas?token&cnpjFranquia the valid loads (Enviar, DataLimite from today on)
//                                                         of the franchise's sales area, only for the
//                                                         token's own franchise; each load is handed to a
//                                                         franchise once (recorded in the deliveries file)
//   GET  /api/produto/{codigo}?token                     a product (GalraRo.Produto ProdutoContract)
//   GET  /api/fornecedor/obterporcpfcnpj?token&numeroCpfCnpj   a supplier (GalraRo.Fornecedor FornecedorContract)
//   GET  /api/empresa/franquia/listargruposofertasvalidas?token&codigoProduto&numeroCpfCnpjFranquia
//                                                         the product's offers valid today in the franchise's
//                                                         sales area (OfertaProdutoContract)
//   GET  /api/comum/unidadesmedida?token, /api/produto/status?token   the lists
//   GET  /api/fiscal/classificacoes, /api/produto/classes ?token&NumeroPagina&TamanhoPagina   a PageMessage
// A failure is answered as the client code reads it: {"Error": message} (Erro for the log in).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalraRo.FranquiaApi
{
    /// <summary>
    /// Serves requests from one background thread that Iniciar starts, one at a time, until Dispose
    /// closes the listener, which makes GetContext throw and ends the loop. Every answer is JSON;
    /// an exception thrown while answering becomes status 500 with {"Error": message}. The data
    /// file is read once in the constructor. Tokens live only in memory for one hour: an expired
    /// one is refused when it is used but is not removed, and all tokens are lost on restart. The
    /// deliveries file is rewritten each time loads are handed out and read back at start, so a
    /// restart does not hand the same load to a franchise again.
    /// </summary>
    public class ServidorFranquia : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly JObject _dados;
        private readonly string _arquivoEntregas;
        private readonly JObject _entregas;
        private readonly ConcurrentDictionary<string, Tuple<JToken, DateTime>> _tokens = new ConcurrentDictionary<string, Tuple<JToken, DateTime>>();

        public ServidorFranquia(int porta, string arquivoDados, string arquivoEntregas)
        {
            Endereco = string.Format("http://127.0.0.1:{0}/", porta);
            _dados = JObject.Parse(File.ReadAllText(arquivoDados));
            _arquivoEntregas = arquivoEntregas;
            _entregas = File.Exists(arquivoEntregas) ? JObject.Parse(File.ReadAllText(arquivoEntregas)) : new JObject();
            _listener.Prefixes.Add(Endereco);
        }

        public string Endereco { get; }

        public void Iniciar()
        {
            _listener.Start();
            new Thread(Atender) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Atender()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext contexto;
                try { contexto = _listener.GetContext(); }
                catch (Exception) { return; }

                JToken resposta;
                var status = 200;
                try { resposta = Responder(contexto.Request, ref status); }
                catch (Exception e) { resposta = Erro(e.Message); status = 500; }

                var corpo = Encoding.UTF8.GetBytes(resposta.ToString(Formatting.None));
                contexto.Response.StatusCode = status;
                contexto.Response.ContentType = "application/json; charset=utf-8";
                contexto.Response.ContentLength64 = corpo.Length;
                contexto.Response.OutputStream.Write(corpo, 0, corpo.Length);
                contexto.Response.Close();
            }
        }

        private JToken Responder(HttpListenerRequest requisicao, ref int status)
        {
            var caminho = requisicao.Url.AbsolutePath.TrimEnd('/');
            var parametros = requisicao.QueryString;

            if (caminho.Equals("/api/seguranca/autenticar", StringComparison.OrdinalIgnoreCase))
            {
                var login = JObject.Parse(new StreamReader(requisicao.InputStream, Encoding.UTF8).ReadToEnd());
                var usuario = Lista("usuarios").FirstOrDefault(u =>
                    string.Equals((string)u["usuario"], (string)login["Usuario"], StringComparison.OrdinalIgnoreCase)
                    && (string)u["senha"] == (string)login["Senha"]);
                if (usuario == null)
                    return new JObject { ["Token"] = null, ["Expiracao"] = null, ["Erro"] = "Usuário ou senha inválidos." };

                var token = Guid.NewGuid().ToString("N");
                var expiracao = DateTime.Now.AddHours(1);
                _tokens[token] = Tuple.Create((JToken)usuario, expiracao);
                return new JObject { ["Token"] = token, ["Expiracao"] = expiracao, ["Erro"] = null };
            }

            Tuple<JToken, DateTime> sessao;
            if (parametros["token"] == null || !_tokens.TryGetValue(parametros["token"], out sessao) || sessao.Item2 < DateTime.Now)
            {
                status = 401;
                return Erro("Token inválido ou expirado.");
            }

            switch (caminho.ToLowerInvariant())
            {
                case "/api/empresa/franquia/cargas":
                    return Cargas(sessao.Item1, parametros["cnpjFranquia"]);
                case "/api/fornecedor/obterporcpfcnpj":
                    return Lista("fornecedores").FirstOrDefault(f => Digitos((string)f["CpfCnpj"]) == Digitos(parametros["numeroCpfCnpj"]))
                           ?? Erro("Fornecedor não encontrado.");
                case "/api/empresa/franquia/listargruposofertasvalidas":
                    var area = AreaVenda(parametros["numeroCpfCnpjFranquia"]);
                    return new JArray(Lista("ofertas").Where(o => (string)o["CodigoProduto"] == parametros["codigoProduto"]
                                                                  && (o["CodigoAreaVenda"] == null || o["CodigoAreaVenda"].Type == JTokenType.Null || (int?)o["CodigoAreaVenda"] == area)
                                                                  && (o["DataFinal"] == null || (DateTime)o["DataFinal"] >= DateTime.Today)));
                case "/api/comum/unidadesmedida":
                    return new JArray(Lista("unidadesMedida"));
                case "/api/produto/status":
                    return new JArray(Lista("statusProduto"));
                case "/api/fiscal/classificacoes":
                    return Pagina(Lista("classificacoesFiscais"), parametros["NumeroPagina"], parametros["TamanhoPagina"]);
                case "/api/produto/classes":
                    return Pagina(Lista("classesProduto"), parametros["NumeroPagina"], parametros["TamanhoPagina"]);
            }

            if (caminho.StartsWith("/api/produto/", StringComparison.OrdinalIgnoreCase))
            {
                var codigo = Uri.UnescapeDataString(caminho.Substring("/api/produto/".Length));
                return Lista("produtos").FirstOrDefault(p => (string)p["Codigo"] == codigo) ?? Erro("Produto não encontrado: " + codigo);
            }

            status = 404;
            return Erro("Caminho não encontrado: " + caminho);
        }

        /// <summary>
        /// The loads of the franchise's sales area that are to be sent (Enviar) and still valid
        /// (DataLimite from today on), less those this franchise has already received.
        /// </summary>
        private JToken Cargas(JToken usuario, string cnpjFranquia)
        {
            if (Digitos(cnpjFranquia) != Digitos((string)usuario["cnpjFranquia"]))
                return Erro("O usuário não pertence à franquia " + cnpjFranquia + ".");

            var area = AreaVenda(cnpjFranquia);
            if (area == null)
                return Erro("Área de venda não encontrada para o CNPJ: " + cnpjFranquia);

            lock (_entregas)
            {
                var recebidas = (JArray)(_entregas[Digitos(cnpjFranquia)] ?? (_entregas[Digitos(cnpjFranquia)] = new JArray()));
                var cargas = Lista("cargas").Where(c => (int)c["CodigoAreaVenda"] == area
                                                        && (bool?)c["Enviar"] == true
                                                        && (DateTime)c["DataLimite"] >= DateTime.Today
                                                        && !recebidas.Any(r => (int)r == (int)c["Codigo"])).ToList();
                if (!cargas.Any())
                    return Erro("Nenhuma carga disponível");

                foreach (var carga in cargas)
                    recebidas.Add((int)carga["Codigo"]);
                File.WriteAllText(_arquivoEntregas, _entregas.ToString());
                return new JArray(cargas);
            }
        }

        private int? AreaVenda(string cnpjFranquia)
        {
            return (int?)Lista("franquias").FirstOrDefault(f => Digitos((string)f["cnpj"]) == Digitos(cnpjFranquia))?["areaVenda"];
        }

        private static JObject Pagina(IList<JToken> linhas, string numeroPagina, string tamanhoPagina)
        {
            var pagina = int.Parse(numeroPagina ?? "1");
            var tamanho = int.Parse(tamanhoPagina ?? linhas.Count.ToString());
            return new JObject
            {
                ["ActualPage"] = pagina,
                ["PageSize"] = tamanho,
                ["RowsCount"] = linhas.Count,
                ["StartIndex"] = (pagina - 1) * tamanho,
                ["Entities"] = new JArray(linhas.Skip((pagina - 1) * tamanho).Take(tamanho))
            };
        }

        private IList<JToken> Lista(string secao)
        {
            return (_dados[secao] as JArray)?.ToList() ?? new List<JToken>();
        }

        private static string Digitos(string valor)
        {
            return new string((valor ?? string.Empty).Where(char.IsDigit).ToArray());
        }

        private static JObject Erro(string mensagem)
        {
            return new JObject { ["Error"] = mensagem };
        }
    }
}
