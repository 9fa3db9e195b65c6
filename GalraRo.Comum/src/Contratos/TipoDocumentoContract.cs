/*
 * Document type record: four Int32 fields (Codigo, Cid, Tipo, TipoParcela) and a Descricao string.
 */
using System;

namespace GalraRo.Comum.Contratos
{
    public class TipoDocumentoContract
    {
        public Int32 Codigo { get; set; }

        public Int32 Cid { get; set; }

        public Int32 Tipo { get; set; }

        public String Descricao { get; set; }

        public Int32 TipoParcela { get; set; }
    }
}
