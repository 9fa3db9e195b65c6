// A small working replacement, written for GalraRo, of the franchisor's web API: starts ServidorFranquia
// with the port, data file and deliveries file of App.config (or of the arguments: porta dados entregas).
using System;
using System.Configuration;
using System.IO;
using System.Threading;

namespace GalraRo.FranquiaApi
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            var pasta = AppDomain.CurrentDomain.BaseDirectory;
            var porta = int.Parse(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["porta"]);
            var dados = Path.Combine(pasta, args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["dados"]);
            var entregas = Path.Combine(pasta, args.Length > 2 ? args[2] : ConfigurationManager.AppSettings["entregas"]);

            var servidor = new ServidorFranquia(porta, dados, entregas);
            servidor.Iniciar();
            Console.WriteLine("API da franquia em {0} (dados: {1}, entregas: {2})", servidor.Endereco, dados, entregas);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
