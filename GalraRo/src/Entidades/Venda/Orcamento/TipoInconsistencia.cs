/*
 * Groups the inconsistencies of one TipoInconsistenciaOrcamento kind with a display colour.
 * DescricaoTipo derives its text from Tipo on every read by passing the enum member's name to
 * EnumHelper.
 */
using GalraRo.Core.Enums;
using GalraRo.Venda;
using System.Collections.Generic;

namespace GalraRo.Entidades.Venda.Orcamento
{
    public class TipoInconsistencia
    {
        public string Cor { get; set; }

        /// <summary>
        /// Recomputed from Tipo.ToString() on each access, so it always follows the current Tipo.
        /// </summary>
        public string DescricaoTipo
        {
            get { return EnumHelper.GetItemDescription(typeof(TipoInconsistenciaOrcamento), Tipo.ToString()); }
        }

        public IList<Inconsistencia> Inconsistencias { get; set; }

        public TipoInconsistenciaOrcamento Tipo { get; set; }
    }
}
