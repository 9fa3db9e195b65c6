/*
 * Compares the major.minor version recorded in the registry with the published one and returns one
 * of four results.
 */
using Microsoft.Win32;

namespace SelsaTro.CasosDeUso.VersoesSoftwares
{
    public class VerificarVersaoAtualizador
    {
        private static string CHAVE_REGISTRO = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Galraro\\Atualizador";
        
        public static RespostaVerificacaoVersaoSoftware Verificar()
        {
            var versaoAtual = Registry.GetValue(CHAVE_REGISTRO, "UltimaVersaoExecutada", null);
            var versaoNoFtp = ObterVersaoNoFtp.Obter(SoftwareFTP.ATUALIZADOR);
            // A failed download gives FALHA_FTP even when the registry value is missing. Only when
            // a remote version exists does a missing registry value give
            // NAO_FOI_POSSIVEL_DETERMINAR.
            if (versaoNoFtp != null)
            {
                if (versaoAtual != null)
                {
                    // When the registry value is a string, Equals compares the contents, so v1.2
                    // against v1.2 is VERSAO_OK.
                    if (versaoAtual.Equals(versaoNoFtp))
                        return RespostaVerificacaoVersaoSoftware.VERSAO_OK;
                    else
                        return RespostaVerificacaoVersaoSoftware.VERSAO_DESATUALIZADA;
                }
                else
                {
                    return RespostaVerificacaoVersaoSoftware.NAO_FOI_POSSIVEL_DETERMINAR;
                }
            }
            else
                return RespostaVerificacaoVersaoSoftware.FALHA_FTP;
        }
    }
}
