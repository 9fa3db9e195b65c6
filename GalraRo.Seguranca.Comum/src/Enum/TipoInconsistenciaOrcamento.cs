/*
 * Ranks inconsistency kinds from 0 to 2, each with a StringValue description; ERRO is the default
 * zero.
 */
using GalraRo.Core.Enums;
using System;

namespace GalraRo.Seguranca.Comum.Enum
{
    public enum TipoInconsistenciaOrcamento
    {
        [StringValue(Description = "Erro")] ERRO = 0,
        [StringValue(Description = "Advertência")] ADVERTENCIA = 1,
        [StringValue(Description = "Pendência")]PENDENCIA = 2
    }
}
