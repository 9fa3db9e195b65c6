/*
 * Delivery shifts; each StringValue also holds its number as text, matching the enum value.
 */
using System;
using GalraRo.Core.Enums;

namespace GalraRo.Comum.Enum
{
    public enum TurnosEntrega
    {
        [StringValue(Description = "Manhã", Value = "0")]
        Manhã = 0,

        [StringValue(Description = "Tarde", Value = "1")]
        Tarde = 1
    }
}
