// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "PlanoDePagamento": the payment plans (section "planosPagamento", each with its monthly interest
// rate "taxa", in percent); the object is positioned on one of them.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class PlanoDePagamento : ObjetoNegocio
    {
        internal JObject Linha { get; private set; }

        public string BuscarLista() => Listar(Dados.Linhas("planosPagamento"));

        public bool DefinirValor(int oid)
        {
            Linha = Dados.Linhas("planosPagamento").FirstOrDefault(p => (int)p["oid"] == oid);
            return Linha != null || Recusar(string.Format("Plano de pagamento {0} não encontrado.", oid));
        }
    }
}
