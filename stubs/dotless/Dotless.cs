// A plain stand-in for dotless (the LESS to CSS compiler) written for GalraRo, holding the members
// GalraRo.Web LessTransform calls. It compiles nothing: TransformToCss gives the source back as it is, which
// is right for plain CSS (valid LESS). No bundle of the program runs LessTransform.
using System.Collections.Generic;
using dotless.Core.Abstractions;
using dotless.Core.Importers;
using dotless.Core.Input;
using dotless.Core.Loggers;

namespace dotless.Core
{
    public interface ILessEngine
    {
        string TransformToCss(string source, string fileName);
    }

    public class LessEngine : ILessEngine
    {
        public LessEngine(Parser.Parser parser, AspNetTraceLogger logger, bool compress, bool debug)
        {
        }

        public string TransformToCss(string source, string fileName)
        {
            return source;
        }
    }
}

namespace dotless.Core.Parser
{
    public class Parser
    {
        public Importer Importer { get; } = new Importer();
    }
}

namespace dotless.Core.Importers
{
    public class Importer
    {
        public FileReader FileReader { get; set; }

        public List<string> Imports { get; } = new List<string>();
    }
}

namespace dotless.Core.Input
{
    public interface IPathResolver
    {
        string GetFullPath(string path);
    }

    public class FileReader
    {
        public FileReader(IPathResolver pathResolver)
        {
            PathResolver = pathResolver;
        }

        public IPathResolver PathResolver { get; }
    }
}

namespace dotless.Core.Loggers
{
    public enum LogLevel
    {
        Debug
    }

    public class AspNetTraceLogger
    {
        public AspNetTraceLogger(LogLevel level, Http http)
        {
        }
    }
}

namespace dotless.Core.Abstractions
{
    public class Http
    {
    }
}
