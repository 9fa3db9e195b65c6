/*
 * Three switches for customer telephone, mobile and e-mail rules.
 */
using System;

namespace GalraRo.Comum.Contratos
{
    public class RegrasClienteContract
    {
        public Boolean Telefone { get; set; }

        public Boolean Celular { get; set; }

        public Boolean Email { get; set; }
    }
}
