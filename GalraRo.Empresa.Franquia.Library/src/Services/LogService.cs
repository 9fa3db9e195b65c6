/*
 * Appends one line of text to logFranquia.txt, opening and closing the file on every call.
 */
using System.Configuration;
using System.IO;
using System.Text;

namespace Galraro.Empresa.Franquia.Library.Services
{
    public class LogService
    {
        public void GravarLog(string texto)
        {
            // Configure o endereço base
            var baseAdress = ConfigurationManager.AppSettings["franquia.log"];
            // Plain concatenation means the franquia.log setting must end with a path separator.
            // ASCII encoding writes non-ASCII letters as question marks.
            var path = baseAdress + "logFranquia.txt";

            StreamWriter writer = new StreamWriter(path, true, Encoding.ASCII);
            writer.WriteLine(texto);
            writer.Close();
        }
    }
}
