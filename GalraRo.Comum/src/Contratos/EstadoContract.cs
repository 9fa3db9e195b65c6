/*
 * State record with code, name, abbreviation, its country contract and an optional integration
 * code, nullable as in CidadeContract.
 */
using System;

namespace GalraRo.Comum.Contratos
{
    public class EstadoContract
    {
        public Int32 Codigo { get; set; }

        public String Nome { get; set; }

        public String Sigla { get; set; }

        public PaisContract Pais { get; set; }

        public int? CodigoIntegracao { get; set; }
    }
}
