/*
 * Document types for one payment-method code, or for a TipoParcela that may be null.
 */
using System.Collections.Generic;
using GalraRo.Comum.Enum;
using GalraRo.Core;
using GalraRo.Dominio.Entidades;

namespace GalraRo.Dominio.Repositorios
{
    [ObjectMapAttribute("TipoDocumentoRepository")]
    public interface ITipoDocumentoRepository
    {
        IList<TipoDocumento> Listar(int codigoFormaPagamento);
        IList<TipoDocumento> ListarTiposDocumento(TipoParcela? tipoParcela);
    }
}
