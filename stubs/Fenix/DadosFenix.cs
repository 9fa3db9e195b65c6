// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix". Its database is
// one JSON file (fenix-dados.json beside the dll): the connection string the program gives Fenix
// (fenixConfig's connectionString) is that file's path, relative to the program's folder. Each
// section is a list of rows whose keys are the ones Fenix answers with; the file is read once per
// process and its rows are kept in memory.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class DadosFenix
    {
        private static readonly ConcurrentDictionary<string, DadosFenix> _abertos = new ConcurrentDictionary<string, DadosFenix>(StringComparer.OrdinalIgnoreCase);

        private readonly JObject _raiz;

        private DadosFenix(string caminho)
        {
            if (!File.Exists(caminho))
                throw new FileNotFoundException(string.Format("Banco de dados do Fenix não encontrado: {0}.", caminho), caminho);

            _raiz = JObject.Parse(File.ReadAllText(caminho));
        }

        public static DadosFenix Abrir(string stringConexao)
        {
            var caminho = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, stringConexao));
            return _abertos.GetOrAdd(caminho, c => new DadosFenix(c));
        }

        /// <summary>The rows of a section (e.g. "filiais"); none when the file lacks it.</summary>
        public IList<JObject> Linhas(string secao)
        {
            lock (_raiz)
                return (_raiz[secao] as JArray)?.OfType<JObject>().ToList() ?? new List<JObject>();
        }

        /// <summary>Adds a row to a section (in memory, as the rows read from the file).</summary>
        public void Adicionar(string secao, JObject linha)
        {
            lock (_raiz)
            {
                var linhas = _raiz[secao] as JArray;
                if (linhas == null)
                    _raiz[secao] = linhas = new JArray();
                linhas.Add(linha);
            }
        }
    }
}
