/*
 * Report template contract with its action list, file name and URL. Unlike the save contract, its
 * Codigo is non-nullable and it carries no template bytes.
 */
using System.Collections.Generic;
using GalraRo.Core;

namespace GalraRo.Comum.Contratos.Relatorio
{
    public class TemplateRelatorioContract : ContractBase
    {
        public IList<TemplateAcaoRelatorioContract> Acoes { get; set; }
        public bool Ativo { get; set; }
        public string CaminhoArquivoUpload { get; set; }
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string NomeArquivo { get; set; }
        public string Url { get; set; }
    }
}
