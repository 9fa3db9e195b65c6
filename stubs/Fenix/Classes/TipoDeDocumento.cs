// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "TipoDeDocumento": the document types of the database (section "tiposDocumento"). The one of a
// quote's instalments (oParcelamento.oTipoDeDocumento) lists only the types its payment method takes.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class TipoDeDocumento : ObjetoNegocio
    {
        private JObject _tipo;

        /// <summary>The payment method whose document types are listed, when there is one.</summary>
        internal FormaDePagamento FormaDePagamento { get; set; }

        internal JObject Linha => _tipo;

        public string BuscarLista()
        {
            var forma = FormaDePagamento?.Linha;
            return Listar(Dados.Linhas("tiposDocumento").Where(t => forma == null || forma["tiposDocumento"].Values<int>().Contains((int)t["oid"])));
        }

        public bool DefinirValor(int oid)
        {
            var tipo = Dados.Linhas("tiposDocumento").FirstOrDefault(t => (int)t["oid"] == oid);
            if (tipo == null)
                return Recusar(string.Format("Tipo de documento {0} não encontrado.", oid));

            _tipo = tipo;
            return true;
        }

        public bool LimparPropriedades()
        {
            _tipo = null;
            return true;
        }

        public int ObterOID() => (int?)_tipo?["oid"] ?? 0;

        public int ObterTipo() => (int?)_tipo?["tipo"] ?? 0;

        public string ObterNome() => (string)_tipo?["documen"];
    }
}
