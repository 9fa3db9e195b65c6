/*
 * Downloads a text list of the latest published versions over HTTP and returns the version for one
 * software. If any step fails, it logs the error and returns null.
 */
using SelsaTro;
using System;
using System.Linq;
using System.Net;

namespace SelsaTro.CasosDeUso.VersoesSoftwares
{
    public class ObterVersaoNoFtp
    {
        public static string Obter(SoftwareFTP softwareFTP)
        {
            try
            {
                var urlUltimasVersoes = "http://downloads.example/Web%20Aplicativos/Fenix/Instalador/ultimas-versoes-softwares.txt";
                // Each enum value maps to the name searched for in the list; any value other than
                // the three handled ones maps to invalido.
                var nomeSoftware = softwareFTP == SoftwareFTP.SCRIPTS_IMPLANTACAO ? "scripts-implantacao" : 
                    (softwareFTP == SoftwareFTP.ATUALIZADOR ? "atualizador" : 
                        (softwareFTP == SoftwareFTP.INSTALADOR ? "instalador" : "invalido"));
                using (WebClient webClient = new WebClient())
                {
                    // Takes the first line containing the name and the segment after its first
                    // colon, trimmed, so "atualizador: v1.3\r" gives v1.3. A missing line or colon
                    // throws, and the catch turns that into null.
                    return webClient.DownloadString(urlUltimasVersoes).Split(new[] { "\n" }, StringSplitOptions.None).Where(l => l.Contains(nomeSoftware)).FirstOrDefault().Split(new[] { ":" }, StringSplitOptions.None)[1].Trim();
                }
            }
            catch (Exception ex)
            {
                GravarLog.LogToFile($"Não foi possível conectar-se ao FTP para identificar a versão de {softwareFTP} {ObterStackTraceCompleta.Obter(ex)}");
                return null;
            }
        }
    }
}
