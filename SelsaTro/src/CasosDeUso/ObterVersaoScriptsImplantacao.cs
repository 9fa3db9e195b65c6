/*
 * Reads the version field from package.json in the deployment scripts directory and prefixes it
 * with v, so 2.5.0 becomes v2.5.0.
 */
using SelsaTro.Modelo;
using Newtonsoft.Json;
using System.IO;

namespace SelsaTro.CasosDeUso
{
    public class ObterVersaoScriptsImplantacao
    {
        public static string Obter()
        {
            var packageJson = JsonConvert.DeserializeObject<PackageJsonScriptsImplantacao>(
                File.ReadAllText(new ConfiguracoesAtualizador().diretorioScriptsImplantacao() + @"\package.json"));
            return "v" + packageJson.Version;
        }
    }
}
