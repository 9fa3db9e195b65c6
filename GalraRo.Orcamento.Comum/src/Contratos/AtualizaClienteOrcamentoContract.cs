/*
 * Extends TotaisOrcamentoContract with CodigoFormaPagamento, which reads 0 when unset, and
 * CodigoTipoDocumento, which stays null when not supplied.
 */
using System;

namespace GalraRo.Orcamento.Comum.Contratos
{
    public class AtualizaClienteOrcamentoContract : TotaisOrcamentoContract
    {
        public int CodigoFormaPagamento { get; set; }
        public Nullable<int> CodigoTipoDocumento { get; set; }
    }
}
