/*
 * Result of AutenticarGerarToken: the token, an optional expiry and an error text, with no
 * ContractBase parent.
 */
using GalraRo.Core;
using GalraRo.Core.Reflection;
using System;

namespace GalraRo.Seguranca.Contratos
{
    public class TokenUsuarioContract
    {
        #region [ Properties ]

        /// <summary>
        /// The Map path is Hash, not the property's own name.
        /// </summary>
        [Map("Hash")]
        public String Token { get; set; }

        public DateTime? Expiracao { get; set; }

        public String Erro { get; set; }

        #endregion
    }
}
