// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "OrcamentoVenda", the quote as a whole: a saved quote brought into a new one (ImportarOrcamento,
// to duplicate it) and the situations a quote may be saved in (section "situacoesVenda", the rows
// marked "orcamento").
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public partial class OrcamentoVenda
    {
        /// <summary>
        /// Brings a saved quote into this one, which stays unsaved and keeps its salesperson: the saved
        /// quote's branch, type, client, items and payment method.
        /// </summary>
        public bool ImportarOrcamento(int numero)
        {
            OrcamentoVenda gravado;
            if (!_gravados.TryGetValue(numero, out gravado))
                return Recusar(string.Format("Orçamento {0} não encontrado.", numero));

            oFilial.DefinirValor(gravado.oFilial.ObterOID());
            cTipoOrcamento = gravado.cTipoOrcamento;
            if (gravado.oCliente.Linha != null)
                oCliente.DefinirValor("cdCliente", gravado.oCliente.ObterOID());

            foreach (var item in gravado.oItens.Lista)
                item.Duplicar(oItens);

            var parcelamento = gravado.oParcelamento;
            if (parcelamento.oFormaDePagamento.Linha != null)
                oParcelamento.oFormaDePagamento.DefinirValor(parcelamento.oFormaDePagamento.ObterOID());
            if (parcelamento.oTipoDeDocumento.Linha != null)
                oParcelamento.oTipoDeDocumento.DefinirValor(parcelamento.oTipoDeDocumento.ObterOID());
            return true;
        }

        /// <summary>The situations the quote may be saved in; the argument is not read.</summary>
        public string BuscarListaSituacaoOrcamento(object parametros) => Listar(Dados.Linhas("situacoesVenda").Where(s => (bool?)s["orcamento"] == true));
    }
}
