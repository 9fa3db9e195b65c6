/*
 * Generic item contract with a code, a name, an extra string code and audit fields. The creation
 * fields are non-nullable, while the update fields AtualizadoPor and AtualizadoEm are nullable, so
 * an item that was never updated can leave them empty.
 */
using System;
using GalraRo.Core;

namespace GalraRo.Comum.Contratos
{
    public class ItemContract : ContractBase
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public int CriadoPor { get; set; }
        public int? AtualizadoPor { get; set; }
        public DateTime CriadoEm { get; set; }
        public DateTime? AtualizadoEm { get; set; }
        public int CID { get; set; }
        public int Escopo { get; set; }
        public string CodigoItem { get; set; }
    }
}
