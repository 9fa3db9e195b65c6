/*
 * Renders an NVelocity template string: the text is stored at construction, AddParameter puts
 * values into one shared context, and each ToString call evaluates the template against that
 * context, so parameters must be added before rendering.
 */
using NVelocity;
using System;
using System.IO;
using System.Web;

namespace GalraRo.Template.NVelocity
{
    public class TemplateEngine
    {
        private readonly VelocityContext _context;
        private readonly string _template;
        private readonly global::NVelocity.App.VelocityEngine _velocity;

        public TemplateEngine(string template)
        {
            _velocity = new global::NVelocity.App.VelocityEngine();
            _context = new VelocityContext();
            var p = new Commons.Collections.ExtendedProperties();
           _velocity.Init(p);

            _context = new VelocityContext();
            _template = template;
        }

        public void AddParameter(string key, object value)
        {
            _context.Put(key, value);
        }

        public static TemplateEngine FromFile(string fileName)
        {
            // Returns null instead of throwing when the file is missing, so callers must check the
            // result.
            return (File.Exists(fileName) ? new TemplateEngine(File.ReadAllText(fileName)) : null);
        }

        /// <summary>
        /// Resolves fileName under a Templates folder, beneath the app's bin folder inside a web
        /// app, otherwise beneath the current directory.
        /// </summary>
        public static TemplateEngine FromTemplateFolder(string fileName)
        {
            string webPath = null;

            try
            {
                // If this throws, webPath stays null and the current directory is used below.
                webPath = HttpRuntime.AppDomainAppPath;
            }
            catch
            {
                // we are not inside the web contextIt might be NULL, don't care
            }

            var startupPath = !string.IsNullOrEmpty(webPath) ? Path.Combine(webPath, "bin") : Environment.CurrentDirectory;
            var templatePath = Path.Combine(startupPath, "Templates", fileName);
            return FromFile(templatePath);
        }

        public override string ToString()
        {
            using (var writer = new StringWriter())
            {
                TextReader reader = new StringReader(_template);
                // The empty string is the log tag; all output collects in the writer.
                _velocity.Evaluate(_context, writer, string.Empty, reader);
                return writer.GetStringBuilder().ToString();
            }
        }
    }
}
