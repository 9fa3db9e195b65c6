/*
 * Fetches a package's file into a local destination from the source chosen by Location: a resource
 * embedded in this assembly, a local file, or the remote mirror named in configuration. The remote
 * path never throws to its caller. Any failure is logged, reduced to a short root cause or a
 * long-path hint, and recorded on the package through AppendFail and UpdateStatus. Callers must
 * therefore check afterwards whether the destination file exists. The exception-unwrapping helper
 * feeds both the short cause and the long-path detection.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using Common.Logging;
using GalraRo.Instalador.Entities.Tools;
using GalraRo.Web;

namespace GalraRo.Instalador.Entities

{
    public static class FileLocation
    {
        /// <summary>
        /// A Location value outside the three handled cases falls through the switch and fetches
        /// nothing.
        /// </summary>
        public static void Get(Package package, Location location, string fileName, string fileDestination, bool overwrite)
        {
            switch (location)
            {
                case Location.Embedded:
                {
                    GetEmbedded(package, fileName, fileDestination);
                    break;
                }
                case Location.LocalFile:
                {
                    GetLocalFile(package, fileName, fileDestination);
                    break;
                }
                case Location.Remote:
                {
                    GetRemote(package, fileName, fileDestination, overwrite);
                    break;
                }
            }
        }

        private static void GetRemote(Package package, string fileName, string fileDestination, bool overwrite)
        {
            var log = LogManager.GetLogger(typeof(FileLocation));
            // The URL stays null until it is built, so a failure before that point is logged with
            // an empty URL.
            string url = null;
            var startedUtc = DateTime.UtcNow;

            try
            {
                var fileExists = File.Exists(fileDestination);
                // An existing file is kept when overwrite is false, so an earlier download is
                // reused and no request is made.
                if (fileExists && !overwrite)
                {
                    var mensagem = $"O arquivo {fileDestination} já existe no local";
                    log.Info(mensagem);
                    package.UpdateStatus(mensagem);
                    return;
                }

                // remoteHost deve apontar para o host RAIZ do mirror — NAO inclua
                // '/instalador/arquivos' no valor, pois o caminho abaixo ja inclui o nome da carga.
                var remoteHost = System.Configuration.ConfigurationManager.AppSettings["remoteHost"];
                // The missing setting is thrown inside the try, so it also ends as a recorded
                // failure rather than an exception for the caller.
                if (string.IsNullOrEmpty(remoteHost))
                {
                    throw new Exception("Servidor de download não configurado (app key 'remoteHost' vazio)");
                }

                // The URL is the root host resolved against "package name/file name" by Uri's
                // relative rules: a host whose path lacks a trailing slash has its last segment
                // replaced rather than extended.
                url = new Uri(new Uri(remoteHost), package.Name + "/" + fileName).ToString();
                log.Info($"Iniciando download | pacote={package.Name} | url={url} | destino={fileDestination}");
                package.UpdateStatus("Fazendo download do arquivo " + url);

                WebHelper.DownloadToFile(url, fileDestination);

                var downloadedInfo = new FileInfo(fileDestination);
                // Size falls back to 0 when the file is absent after the download, so the log line
                // still succeeds.
                var size = downloadedInfo.Exists ? downloadedInfo.Length : 0L;
                var duration = DateTime.UtcNow - startedUtc;
                log.Info($"Download concluido | pacote={package.Name} | bytes={size} | duracao={duration.TotalSeconds:F1}s");
                package.UpdateStatus("Download do arquivo " + url + " finalizado");
            }
            catch (Exception ex)
            {
                log.Error($"Falha no download | pacote={package.Name} | url={url} | destino={fileDestination}", ex);
                var causaCurta = ResumirCausa(ex);
                // Caso especifico: destino com caminho muito longo (>260 chars) causa DirectoryNotFoundException
                // disfarcado (WebResponse.GetResponseStream interno). Detectamos e damos causa accionavel.
                var mensagemFalha = DetectarLongPath(fileDestination, ex)
                    ? $"Caminho do destino muito longo ({fileDestination.Length} chars).\n" +
                      $"Destino: {fileDestination}\n" +
                      $"Solucao: mova o instalador para um diretorio com caminho mais curto (ex: C:\\inst\\) e tente novamente."
                    : $"Download falhou.\nURL: {url}\nCausa: {causaCurta}";
                package.AppendFail(mensagemFalha);
                package.UpdateStatus("Falha no download");
            }
        }

        /// <summary>
        /// Extrai a causa raiz da cadeia de excecoes (ignora AggregateException embrulhada).
        /// </summary>
        private static string ResumirCausa(Exception ex)
        {
            var raiz = DesembrulharCausaRaiz(ex);
            return $"{raiz.GetType().Name}: {raiz.Message}";
        }

        /// <summary>
        /// Walks down to the deepest exception. An AggregateException is flattened and its first
        /// inner exception is taken; any other exception follows InnerException until neither
        /// applies. For example, Exception wrapping WebException wrapping IOException returns the
        /// IOException.
        /// </summary>
        private static Exception DesembrulharCausaRaiz(Exception ex)
        {
            Exception atual = ex;
            while (true)
            {
                if (atual is AggregateException aggregate && aggregate.InnerExceptions.Count > 0)
                {
                    atual = aggregate.Flatten().InnerExceptions[0];
                    continue;
                }
                if (atual.InnerException != null)
                {
                    atual = atual.InnerException;
                    continue;
                }
                break;
            }
            return atual;
        }

        /// <summary>
        /// Identifica caso especifico de destino>=240 chars (path longo do Windows) que produz
        /// PathTooLongException ou DirectoryNotFoundException como causa raiz.
        /// </summary>
        private static bool DetectarLongPath(string destino, Exception ex)
        {
            if (string.IsNullOrEmpty(destino)) return false;
            // Destinations shorter than 240 characters always get the generic message, even when
            // the root cause is DirectoryNotFoundException.
            if (destino.Length < 240) return false; // o windows max path eh 260 chars

            var raiz = DesembrulharCausaRaiz(ex);
            return raiz is System.IO.PathTooLongException
                || raiz is DirectoryNotFoundException;
        }

        private static void GetLocalFile(Package package, string fileName, string fileDestination)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// fileName must be the full manifest resource name. The whole resource is read in one call
        /// into a buffer of its length and written out, replacing any existing file. An unknown
        /// name yields no stream, so this source throws to the caller instead of recording the
        /// failure in Fail.
        /// </summary>
        private static void GetEmbedded(Package package, string fileName, string fileDestination)
        {
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(fileName))
            {
                var buffer = new byte[stream.Length];
                stream.Read(buffer, 0, buffer.Length);

                File.WriteAllBytes(fileDestination, buffer);
            }
        }
    }
}
