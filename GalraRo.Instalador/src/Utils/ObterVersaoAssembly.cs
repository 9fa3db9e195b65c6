namespace GalraRo.Instalador.Utils
{
    public class ObterVersaoAssembly
    {
        /// <summary>
        /// Only major and minor of the installer's assembly, for example "v2.7".
        /// </summary>
        public static string ObterSomentePrincipalESecundaria()
        {
            var versao = typeof(ObterVersaoAssembly).Assembly.GetName().Version;
            return $"v{versao.Major}.{versao.Minor}";
        }
    }
}
