using System;

namespace SelsaTro.CasosDeUso
{
    public class ObterVersaoAssembly
    {
        /// <summary>
        /// Full four-part assembly version with a "v" prefix.
        /// </summary>
        public static string ObterVersaoCompleta() => $"v{typeof(MainWindow).Assembly.GetName().Version}";
        
        /// <summary>
        /// Only major and minor, for example "v2.7"; this is the form stored in the registry.
        /// </summary>
        public static string ObterSomentePrincipalESecundaria()
        {
            int versaoPrincipal = typeof(MainWindow).Assembly.GetName().Version.Major;
            int versaoSecundaria = typeof(MainWindow).Assembly.GetName().Version.Minor;
            return $"v{versaoPrincipal}.{versaoSecundaria}";
        }
    }
}
