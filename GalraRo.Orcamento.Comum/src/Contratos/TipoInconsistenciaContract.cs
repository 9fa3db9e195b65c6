/*
 * Groups validation issues under one type, with a colour and a description, holding the issues
 * themselves in Inconsistencias.
 */
using GalraRo.Core;
using System.Collections.Generic;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class TipoInconsistenciaContract : ContractBase
    {
        public string Tipo { get; set; }

        public string Cor { get; set; }

        public IList<InconsistenciaContract> Inconsistencias { get; set; }

        public string DescricaoTipo { get; set; }
    }
}
