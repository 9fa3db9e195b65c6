// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "CarenciaParcela": the grace periods of the plans' instalments (section "carenciasParcela", each
// naming its instalment, "parcelaplano", and the days to the first payment, "dias"); listed by
// instalment. Code 0 is no grace period.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class CarenciaParcela : ObjetoComFiltro
    {
        public CampoFenix ENum_ParcelaPlano { get; } = new CampoFenix("parcelaplano");

        internal JObject Linha { get; private set; }

        public bool LimparPropriedades()
        {
            Linha = null;
            return true;
        }

        public string BuscarLista() => Listar(Filtrar(Dados.Linhas("carenciasParcela")));

        public bool DefinirValor(int? oid)
        {
            Linha = Dados.Linhas("carenciasParcela").FirstOrDefault(c => (int)c["oid"] == oid);
            return Linha != null || oid == 0 || Recusar(string.Format("Carência {0} não encontrada.", oid));
        }
    }
}
