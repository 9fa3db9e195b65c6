/*
 * Screens a JSON response body: an object with a top-level Error key is rejected, while arrays,
 * other values and objects without that key pass.
 */
using Newtonsoft.Json.Linq;

namespace Galraro.Empresa.Franquia.Library.Services
{
    public class ConvertionService
    {
        public bool VerificaDeserialize(string entrada)
        {
            // Malformed JSON makes this throw, and the exception goes on to the caller.
            dynamic result = Newtonsoft.Json.JsonConvert.DeserializeObject(entrada);

            var teste = result as JObject;

            if (teste != null && teste["Error"] != null)               
            {
                return false;
            }
            return true;
        }
    }
}
