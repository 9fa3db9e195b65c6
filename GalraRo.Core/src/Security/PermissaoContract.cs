/*
 * Flat contract for one permission entry: each Map attribute pairs a property with a dotted path
 * such as "Funcionalidade.Modulo.Codigo", with paths reaching up to three levels.
 */
using GalraRo.Core.Reflection;

namespace GalraRo.Core.Security
{
    public class PermissaoContract : ContractBase
    {
        [Map("Codigo")]
        public int CodigoAcao { get; set; }

        [Map("Funcionalidade.Codigo")]
        public int CodigoFuncionalidade { get; set; }

        [Map("Funcionalidade.Modulo.Codigo")]
        public int CodigoModulo { get; set; }

        [Map("Descricao")]
        public string DescricaoAcao { get; set; }

        [Map("Funcionalidade.Descricao")]
        public string DescricaoFuncionalidade { get; set; }

        [Map("Funcionalidade.Modulo.Nome")]
        public string NomeModulo { get; set; }

        /// <summary>
        /// Permitido carries no Map attribute and is nullable, so it stays null unless set
        /// directly.
        /// </summary>
        public bool? Permitido { get; set; }

        [Map("Sigla")]
        public string SiglaAcao { get; set; }

        [Map("Funcionalidade.Sigla")]
        public string SiglaFuncionalidade { get; set; }
    }
}
