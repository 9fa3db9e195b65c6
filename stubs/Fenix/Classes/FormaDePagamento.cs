// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "FormaDePagamento": the payment methods of the database (section "formasPagamento"; each row names
// the document types it takes, "tiposDocumento", and its number of instalments, "quantparcelasaprazo",
// besides an "entrada" when there is a down payment); the object is positioned on one of them.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class FormaDePagamento : ObjetoNegocio
    {
        private JObject _forma;

        internal JObject Linha => _forma;

        public string BuscarLista() => Listar(Dados.Linhas("formasPagamento"));

        public bool DefinirValor(int oid)
        {
            var forma = Dados.Linhas("formasPagamento").FirstOrDefault(f => (int)f["oid"] == oid);
            if (forma == null)
                return Recusar(string.Format("Forma de pagamento {0} não encontrada.", oid));

            _forma = forma;
            return true;
        }

        public bool LimparPropriedades()
        {
            _forma = null;
            return true;
        }

        public int ObterOID() => (int?)_forma?["oid"] ?? 0;

        public string ObterNome() => (string)_forma?["nome"];

        public int ObterParcelasAPrazo() => (int?)_forma?["quantparcelasaprazo"] ?? 0;

        public bool ObterAVista() => (string)_forma?["avista"] == "S";
    }
}
