/*
 * Stores this program's major and minor version, such as v1.2, in the registry value that
 * VerificarVersaoAtualizador later compares with the published version.
 */
using Microsoft.Win32;

namespace SelsaTro.CasosDeUso.VersoesSoftwares
{
    public class AtualizarVersaoAtualizadorNoRegistro
    {
        private static string CHAVE_REGISTRO = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Galraro\\Atualizador";
        public static void Atualizar()
        {
            Registry.SetValue(CHAVE_REGISTRO, "UltimaVersaoExecutada", ObterVersaoAssembly.ObterSomentePrincipalESecundaria());
        }
    }
}
