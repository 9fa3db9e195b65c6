/*
 * Contract for document types, not built on IRepositoryBase: list them by payment form code or by
 * a TipoParcela that may be null.
 */
using GalraRo.Core;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Financeiro;
using GalraRo.Financeiro;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Financeiro
{
    [ObjectMap("TipoDocumentoRepository")]
    public interface ITipoDocumentoRepository
    {
        IList<TipoDocumento> Listar(int codigoFormaPagamento);
        IList<TipoDocumento> ListarTiposDocumento(TipoParcela? tipoParcela);
        /// <summary>
        /// Obter returns an Item, not a TipoDocumento, for the given document type code.
        /// </summary>
        Item Obter(int codigoTipoDocumento);
    }
}
