/*
 * Compares the local package.json version of the deployment scripts, prefixed with v, against the
 * published version, returning VERSAO_OK, VERSAO_DESATUALIZADA or FALHA_FTP.
 */
using SelsaTro.Modelo;
using Newtonsoft.Json;
using System.IO;

namespace SelsaTro.CasosDeUso.VersoesSoftwares
{
    public class VerificarVersaoScriptsImplantacao
    {
        public static RespostaVerificacaoVersaoSoftware Verificar()
        {
            // A missing package.json throws out of Verificar instead of mapping to a result, since
            // nothing here catches it.
            var packageJson = JsonConvert.DeserializeObject<PackageJsonScriptsImplantacao>(
                File.ReadAllText(new ConfiguracoesAtualizador().diretorioScriptsImplantacao() + @"\package.json"));
            var versaoAtual = "v" + packageJson.Version;
            var versaoNoFtp = ObterVersaoNoFtp.Obter(SoftwareFTP.SCRIPTS_IMPLANTACAO);
            if (versaoNoFtp != null)
            {
                return string.Equals(versaoNoFtp, versaoAtual) ? 
                    RespostaVerificacaoVersaoSoftware.VERSAO_OK : 
                    RespostaVerificacaoVersaoSoftware.VERSAO_DESATUALIZADA;
            }
            else
                return RespostaVerificacaoVersaoSoftware.FALHA_FTP;
        }
    }
}
