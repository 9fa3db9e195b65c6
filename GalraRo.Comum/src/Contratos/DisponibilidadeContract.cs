/*
 * Availability option with string code and name; Selecionado is an Int32 here, not a Boolean.
 */
using System;

namespace GalraRo.Comum.Contratos
{ 
    public class DisponibilidadeContract 
    {
        public String Codigo { get; set; }

        public String Nome { get; set; }

        public Int32 Selecionado { get; set; }
    }
}
