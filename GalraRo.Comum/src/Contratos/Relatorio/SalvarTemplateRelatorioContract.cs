/*
 * Save request for a report template, carrying a description, an active flag, the template bytes,
 * an upload path and its action list. Here Codigo is nullable, unlike in
 * TemplateRelatorioContract.
 */
using System.Collections.Generic;
using GalraRo.Core;

namespace GalraRo.Comum.Contratos.Relatorio
{
    public class SalvarTemplateRelatorioContract : ContractBase
    {
        public IList<TemplateAcaoRelatorioContract> Acoes { get; set; }
        public bool Ativo { get; set; }
        public string CaminhoArquivoUpload { get; set; }
        public int? Codigo { get; set; }
        public string Descricao { get; set; }
        public byte[] Template { get; set; }
    }
}
