/*
 * Compiles the .less files of a bundle to CSS with dotless. Process parses each bundle file in
 * turn with one shared parser and engine. Before each file it points the parser's import resolver
 * at that file, so relative @import paths resolve against it, and it appends the resulting CSS.
 * After each file it collects and clears the imports the parser recorded. When optimizations are
 * on, those imported files are added to the bundle's file list alongside the sources.
 * ImportedFilePathResolver turns import paths into physical paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Hosting;
using System.Web.Optimization;
using dotless.Core;
using dotless.Core.Abstractions;
using dotless.Core.Importers;
using dotless.Core.Input;
using dotless.Core.Loggers;
using dotless.Core.Parser;
using IPathResolver = dotless.Core.Input.IPathResolver;

namespace GalraRo.Web
{
    /// <summary>
    /// Une this css preprocessor dotless to be able to use less files inside your bundles
    /// </summary>
    /// <seealso cref="System.Web.Optimization.IBundleTransform" />
    public class LessTransform : IBundleTransform
    {
        public void Process(BundleContext context, BundleResponse bundle)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));
            if (bundle == null)
                throw new ArgumentNullException(nameof(bundle));

            // Last-Modified is taken from the bundle's file dependencies, letting browsers
            // revalidate cached CSS.
            context.HttpContext.Response.Cache.SetLastModifiedFromFileDependencies();

            var lessParser = new Parser();
            // One parser and engine serve all files, which is why per-file state (current path and
            // the import list) is reset inside the loop.
            var lessEngine = CreateLessEngine(lessParser);
            // Capacity starts at the raw bundle length only as an estimate; the compiled CSS may
            // be larger or smaller.
            var content = new StringBuilder(bundle.Content.Length);
            var bundleFiles = new List<BundleFile>();

            foreach (var file in bundle.Files)
            {
                bundleFiles.Add(file);

                // MapPath gives the physical path, which the resolver needs to derive the
                // directory for relative imports.
                var includeFilePath = context.HttpContext.Server.MapPath(file.VirtualFile.VirtualPath);
                // Must run before TransformToCss so imports in this file resolve relative to it,
                // not to the previous file.
                SetCurrentFilePath(lessParser, includeFilePath);

                using (Stream stream = file.VirtualFile.Open())
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        var fileContent = streamReader.ReadToEnd();
                        content.Append(lessEngine.TransformToCss(fileContent, includeFilePath));
                        // A newline separates each file's CSS from the next.
                        content.AppendLine();
                    }
                }

                // For now dotless will add all imports into the engine, instead of just those imported from 
                // the currently parsing file, so we need to clear them out after each file is processed.
                // See https://github.com/dotless/dotless/issues/266
                bundleFiles.AddRange(GetFileDependencies(lessParser));
            }

            // Don't add imports to bundle if we aren't optimizing
            if (BundleTable.EnableOptimizations)
                bundle.Files = bundleFiles.Distinct();

            // The bundle is always served as CSS, whatever the source file extensions.
            bundle.ContentType = "text/css";
            bundle.Content = content.ToString();
        }

        private ILessEngine CreateLessEngine(Parser lessParser)
        {
            var logger = new AspNetTraceLogger(LogLevel.Debug, new Http());
            // Logs to the ASP.NET trace at Debug level through the Http abstraction.
            return new LessEngine(lessParser, logger, true, true);
        }

        /// <summary>
        /// Gets imported file paths from the Less parser.
        /// Imported file paths are converted to virtual paths so they can be cache busted.
        /// </summary>
        /// <param name="lessParser">The less parser containing imports.</param>
        /// <returns>A collection of imported file paths.</returns>
        private IEnumerable<BundleFile> GetFileDependencies(Parser lessParser)
        {
            // The resolver still holds the directory of the file just parsed, so each import
            // becomes a full path relative to that file.
            IPathResolver pathResolver = GetPathResolver(lessParser);
            // As an iterator, this body runs only when AddRange enumerates it, and the Clear below
            // runs only after every import has been yielded.
            foreach (var importPath in lessParser.Importer.Imports)
                yield return new BundleFile(pathResolver.GetFullPath(importPath), HostingEnvironment.VirtualPathProvider.GetFile(importPath));

            // Clear the imports so we don't add files multiple times for each bundle.
            lessParser.Importer.Imports.Clear();
        }

        private IPathResolver GetPathResolver(Parser lessParser)
        {
            // These casts rely on SetCurrentFilePath having already installed a FileReader with an
            // ImportedFilePathResolver; Process calls it for each file before collecting imports.
            var importer = lessParser.Importer as Importer;
            var fileReader = importer.FileReader as FileReader;
            return fileReader.PathResolver;
        }

        /// <summary>
        /// Set the currently parsing file path so that imports are resolved relative to that file path.
        /// </summary>
        /// <param name="lessParser">The less parser.</param>
        /// <param name="currentFilePath">The path of the file currently being parsed.</param>
        private void SetCurrentFilePath(Parser lessParser, string currentFilePath)
        {

            // Set the current file path so relative paths are resolved correctly
            var importer = lessParser.Importer as Importer;

            // The reader can only be swapped on dotless's concrete Importer, so any other importer
            // type is rejected.
            if (importer == null)
                throw new InvalidOperationException("Unexpected dotless importer type.");

            var fileReader = importer.FileReader as FileReader;

            // On the first file the parser's reader is replaced with one whose resolver tracks the
            // current file; later files only update that resolver's path and reuse the reader.
            if (fileReader == null || !(fileReader.PathResolver is ImportedFilePathResolver))
            {
                fileReader = new FileReader(new ImportedFilePathResolver(currentFilePath));
                importer.FileReader = fileReader;
            }
            else
            {
                ((ImportedFilePathResolver)fileReader.PathResolver).CurrentFilePath = currentFilePath;
            }
        }
    }


    /// <summary>
    /// Resolves import paths for dotless. "~" paths become app-absolute, paths starting with "/"
    /// are mapped to physical paths, rooted physical paths pass through, and anything else is
    /// combined with the current file's directory.
    /// </summary>
    public class ImportedFilePathResolver : IPathResolver
    {
        private string _currentFileDirectory;
        private string _currentFilePath;

        public ImportedFilePathResolver(string currentFilePath)
        {
            if (string.IsNullOrEmpty(currentFilePath))
                throw new ArgumentNullException(nameof(currentFilePath));

            CurrentFilePath = currentFilePath;
        }

        public string CurrentFilePath
        {
            get { return _currentFilePath; }
            set
            {
                _currentFilePath = value;
                // The directory is recomputed whenever the path changes, so GetFullPath always
                // resolves against the latest file, e.g. C:\site\css\main.less gives C:\site\css.
                _currentFileDirectory = Path.GetDirectoryName(value);
            }
        }

        public string GetFullPath(string filePath)
        {
            // Order matters: a "~/css/a.less" path is first made "/css/a.less" (for an app at the
            // site root), which the next check then maps to a physical path.
            if (filePath.StartsWith("~")) // Handle virtual paths
                filePath = System.Web.VirtualPathUtility.ToAbsolute(filePath);

            // For a relative path, e.g. "mixins.less" while parsing C:\site\css\main.less, the
            // result is C:\site\css\mixins.less; "../b.less" becomes C:\site\b.less once
            // GetFullPath normalizes it.
            if (filePath.StartsWith("/"))
                filePath = System.Web.Hosting.HostingEnvironment.MapPath(filePath);
            else if (!Path.IsPathRooted(filePath))
                filePath = Path.GetFullPath(Path.Combine(_currentFileDirectory, filePath));
            return filePath;
        }
    }
}
