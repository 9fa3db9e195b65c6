/*
 * Reads the four franquia settings from the application config file and hands them to
 * CargaFranquiaService.DispararBuscaCargas, returning its boolean result.
 */
using GalraRo.Empresa.Franquia.Library.Services;
using System;
using System.Configuration;


namespace Galraro.Empresa.Franquia.Console
{
    internal class Program
    {
        private static void Main()
        {
            var ret = Teste();
        }

        private static bool Teste()
        {
            bool ret = false;

            // AppSettings yields null for a missing key, so any absent setting reaches
            // DispararBuscaCargas as null without being checked here.
            string AppConfigUsuario = ConfigurationManager.AppSettings["franquia.usuario"];
            string AppConfigSenha = ConfigurationManager.AppSettings["franquia.senha"];
            string AppConfigBase = ConfigurationManager.AppSettings["franquia.baseAdress"];
            string AppConfigCnpj = ConfigurationManager.AppSettings["franquia.cnpj"];

            CargaFranquiaService cargaFranquiaService = new CargaFranquiaService();
            ret = cargaFranquiaService.DispararBuscaCargas(AppConfigUsuario, AppConfigSenha, AppConfigBase, AppConfigCnpj);

            return ret;
        }
    }
}
