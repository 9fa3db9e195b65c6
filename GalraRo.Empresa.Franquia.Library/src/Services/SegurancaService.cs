/*
 * Logs a user in against a remote API and returns the access token, or null when the login does
 * not succeed.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using GalraRo.Seguranca.Contratos;

namespace GalraRo.Empresa.Franquia.Library.Services
{
    public class SegurancaService
    {
        // Realiza a autenticação e retorna o token de acesso

        public string Autenticar(string usuario, string senha, string baseAdress)
        {
            string token = null;

            using (var client = new HttpClient())
            {
                try
                {
                    //Configure o endereco base
                    client.BaseAddress = new Uri(baseAdress);

                    // Prepara os dados para serem enviados via POST
                    var usuarioJson = new { Usuario = usuario, Senha = senha };
                    // The credentials go in the request as a UTF-8 JSON body with Usuario and
                    // Senha fields.
                    var content = new StringContent(JsonConvert.SerializeObject(usuarioJson), Encoding.UTF8, "application/json");
                    HttpResponseMessage response = client.PostAsync("/api/seguranca/autenticar", content).Result;

                    string result = null;
                    if (response != null && response.IsSuccessStatusCode)
                    {
                        result = response.Content.ReadAsStringAsync().Result;
                    }

                    // On a non-success status, result stays null and deserializing it throws. The
                    // catch prints the exception to the console, and null is returned.
                    var contractToken = JsonConvert.DeserializeObject<TokenUsuarioContract>(result);

                    // A response carrying a non-null Erro also leaves the token null.
                    if (contractToken.Erro == null)
                    {
                        token = contractToken.Token;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
                return token;
            }
        }
    }
}
