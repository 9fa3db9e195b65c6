/*
 * Holds a token string tagged with Map("Hash"), a nullable expiry time and an error text.
 */
using GalraRo.Core.Reflection;
using System;

namespace GalraRo.Seguranca.Comum.Contratos
{
    public class TokenUsuarioContract
    {
        [Map("Hash")]
        public string Token { get; set; }
        public DateTime? Expiracao { get; set; }
        public string Erro { get; set; }
    }
}
