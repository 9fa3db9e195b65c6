// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix". A business
// object whose list is filtered by field (LimparFiltro, then AdicionarFiltro(o.ENum_<Campo>.oEnum,
// valor), then BuscarLista): the field is named by the row key it compares.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public abstract class ObjetoComFiltro : ObjetoNegocio
    {
        private readonly Dictionary<string, string> _filtros = new Dictionary<string, string>();

        protected IDictionary<string, string> Filtros => _filtros;

        /// <summary>The fields of the filters, as methods (oEnum.ENum_X()), the other form the callers use.</summary>
        public EnumFenix oEnum { get; } = new EnumFenix();

        public bool LimparFiltro()
        {
            _filtros.Clear();
            return true;
        }

        public bool AdicionarFiltro(object campo, object valor)
        {
            _filtros[campo.ToString()] = valor?.ToString();
            return true;
        }

        /// <summary>The rows whose field equals each filter's value.</summary>
        protected IEnumerable<JObject> Filtrar(IEnumerable<JObject> linhas)
        {
            return linhas.Where(l => _filtros.All(f => (string)l[f.Key] == f.Value));
        }
    }

    /// <summary>The fields of the filtered classes, by the name of the row key they compare.</summary>
    public class EnumFenix
    {
        public string ENum_PlanoDePagamento() => "planodepagamento";

        public string ENum_ParcelaPlano() => "parcelaplano";
    }

    /// <summary>A field of a Fenix class, as its filters take it (ENum_X.oEnum).</summary>
    public class CampoFenix
    {
        public CampoFenix(string nome)
        {
            oEnum = nome;
        }

        public string oEnum { get; }
    }
}
