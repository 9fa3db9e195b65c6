/*
 * Links a report template to one action. The Map paths walk from Acao into its Funcionalidade and
 * then into that one's Modulo, so the codes and names of all three levels sit flat on this
 * contract. Excluido, novo and Padrao have no Map attribute.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;

namespace GalraRo.Comum.Contratos.Relatorio
{
    public class TemplateAcaoRelatorioContract : ContractBase
    {
        [Map("Acao.Codigo")]
        public int CodigoAcao { get; set; }

        [Map("Acao.Funcionalidade.Codigo")]
        public int CodigoFuncionalidade { get; set; }

        [Map("Acao.Funcionalidade.Modulo.Codigo")]
        public int CodigoModulo { get; set; }

        [Map("Acao.Descricao")]
        public string DescricaoAcao { get; set; }

        [Map("Acao.Funcionalidade.Descricao")]
        public string DescricaoFuncionalidade { get; set; }

        public bool Excluido { get; set; }

        [Map("Acao.Funcionalidade.Modulo.Nome")]
        public string NomeModulo { get; set; }

        public bool novo { get; set; }
        public bool Padrao { get; set; }
    }
}
