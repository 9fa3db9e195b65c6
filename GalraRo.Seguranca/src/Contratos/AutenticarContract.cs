/*
 * Carries the login name and password passed to AutenticarGerarToken.
 */
using System;

namespace GalraRo.Seguranca.Contratos
{
    public class AutenticarContract
    {
        public String Usuario { get; set; }

        public String Senha { get; set; }
    }
}
