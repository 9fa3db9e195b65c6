// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "ParcelaPlano": the numbers of instalments of the payment plans (section "parcelasPlano", each
// naming its plan, "planodepagamento", and its "quantparcelas"); listed by plan.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class ParcelaPlano : ObjetoComFiltro
    {
        public CampoFenix ENum_PlanoDePagamento { get; } = new CampoFenix("planodepagamento");

        internal JObject Linha { get; private set; }

        public bool LimparPropriedades()
        {
            Linha = null;
            return true;
        }

        public string BuscarLista() => Listar(Filtrar(Dados.Linhas("parcelasPlano")));

        public bool DefinirValor(int? oid)
        {
            Linha = Dados.Linhas("parcelasPlano").FirstOrDefault(p => (int)p["oid"] == oid);
            return Linha != null || Recusar(string.Format("Parcela do plano de pagamento {0} não encontrada.", oid));
        }
    }
}
