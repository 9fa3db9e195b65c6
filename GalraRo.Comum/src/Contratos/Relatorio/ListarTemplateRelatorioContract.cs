using GalraRo.Core;

namespace GalraRo.Comum.Contratos.Relatorio
{
    /// <summary>
    /// Row contract for listing report templates, with an active flag, a URL and a lower-case
    /// selecionado flag.
    /// </summary>
    public class ListarTemplateRelatorioContract : ContractBase
    {
        public bool Ativo { get; set; }
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public bool selecionado { get; set; }
        public string Url { get; set; }
    }
}
