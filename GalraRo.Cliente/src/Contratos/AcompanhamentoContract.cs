/*
 * Carries one follow-up entry for a client: a code, a timestamp, a free-text note, its type and
 * the user's name.
 */
using System;
using GalraRo.Core;

namespace GalraRo.Cliente.Contratos
{
    public class AcompanhamentoContract : ContractBase
    {
        public int Codigo { get; set; }
        public DateTime Data { get; set; }
        public string Observacao { get; set; }
        public string Tipo { get; set; }
        public string Usuario { get; set; }
    }
}
