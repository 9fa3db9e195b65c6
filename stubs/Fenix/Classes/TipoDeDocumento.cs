// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "TipoDeDocumento": the document types of the database (section "tiposDocumento"). The one of a
// quote's instalments (oParcelamento.oTipoDeDocumento) lists only the types its payment method takes,
// as does a list filtered by payment method (ENum_FormaDePagamento). A locked one (lPodeAlterar
// false, the down payment's type of ControlePlanoDePagamento) refuses a new value.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class TipoDeDocumento : ObjetoComFiltro
    {
        private JObject _tipo;

        /// <summary>The payment method whose document types are listed, when there is one.</summary>
        internal FormaDePagamento FormaDePagamento { get; set; }

        internal JObject Linha => _tipo;

        public CampoFenix ENum_FormaDePagamento { get; } = new CampoFenix("formadepagamento");

        public bool lPodeAlterar { get; set; } = true;

        public string BuscarLista()
        {
            string oidForma;
            var tipos = FormaDePagamento?.Linha?["tiposDocumento"].Values<int>()
                ?? (Filtros.TryGetValue(ENum_FormaDePagamento.oEnum, out oidForma)
                    ? Dados.Linhas("formasPagamento").Where(f => (string)f["oid"] == oidForma).SelectMany(f => f["tiposDocumento"].Values<int>())
                    : null);
            return Listar(Dados.Linhas("tiposDocumento").Where(t => tipos == null || tipos.Contains((int)t["oid"])));
        }

        public bool DefinirValor(int oid)
        {
            if (!lPodeAlterar)
                return Recusar("O tipo de documento não pode ser alterado.");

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
