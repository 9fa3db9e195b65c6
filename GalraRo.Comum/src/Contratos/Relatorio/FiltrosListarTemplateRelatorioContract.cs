/*
 * Report template search filters, where Codigo is nullable so it can be omitted.
 */
using GalraRo.Core;

namespace GalraRo.Comum.Contratos.Relatorio
{
    public class FiltrosListarTemplateRelatorioContract : PesquisaPadraoContract
    {
        public int? Codigo { get; set; }
        public string Descricao { get; set; }
    }
}
