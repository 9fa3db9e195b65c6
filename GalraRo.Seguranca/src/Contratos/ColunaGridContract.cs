/*
 * Describes one grid column with permission and selection flags, where Codigo and Nome carry Map
 * paths under Coluna.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;
using System;

namespace GalraRo.Seguranca.Contratos
{
    public class ColunaGridContract : ContractBase
    {
        [Map("Coluna.Codigo")]
        public Int32 Codigo { get; set; }

        [Map("Coluna.Nome")]
        public String Nome { get; set; }

        public Boolean Permitido { get; set; }

        public Boolean Selecionada { get; set; }
    }
}
