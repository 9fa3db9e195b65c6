/*
 * Groups the inconsistencies of one type with a display color. DescricaoTipo looks up the
 * description of the Tipo enum value, as Inconsistencia does for single items.
 */
using GalraRo.Core.Enums;
using GalraRo.Orcamento.Comum.Enum;
using System;
using System.Collections.Generic;

namespace GalraRo.Orcamento.Dominio.Entidades.Orcamento
{
    [Serializable]
    public class TipoInconsistencia
    {
        public TipoInconsistenciaOrcamento Tipo { get; set; }
        public string Cor { get; set; }
        public IList<Inconsistencia> Inconsistencias { get; set; }
        public string DescricaoTipo { get { return EnumHelper.GetItemDescription(typeof(TipoInconsistenciaOrcamento), Tipo.ToString()); } }
    }
}
