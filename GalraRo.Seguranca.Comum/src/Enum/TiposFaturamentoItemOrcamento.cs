/*
 * Billing kinds for budget items, where each StringValue Value text matches its member's numeric
 * value.
 */
using GalraRo.Core.Enums;
using System;

namespace GalraRo.Seguranca.Comum.Enum
{
    public enum TiposFaturamentoItemOrcamento
    {
        [StringValue(Description = "Transferência", Value = "0")]Transferencia = 0,
        [StringValue(Description = "Direto para o cliente", Value = "1")]DiretoCliente = 1
    }
}
