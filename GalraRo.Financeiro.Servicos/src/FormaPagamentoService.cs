using GalraRo.Entidades.Financeiro;
using GalraRo.Financeiro.Contratos;
using GalraRo.Financeiro.Contratos.Parcelamento;
using GalraRo.Financeiro.Servicos.Parcelamento;
using GalraRo.Repositorios.Financeiro;
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Entidades.Financeiro.Parcelamento;
using GalraRo.Spring.Data;

namespace GalraRo.Financeiro.Servicos
{
	/// <summary>
	/// Serviços para consultar Formas de Pagamento
	/// </summary>
	public class FormaPagamentoService : IFormaPagamentoService
	{
		/// <summary>
		/// Listar formas de pagamento cadastradas no sistema.
		/// </summary>
		/// <returns>Formas de pagamento cadastradas</returns>
		public IList<FormaPagamentoContract> Listar()
		{
			// Both services reach data only through the static repository of DomainBaseNoRules, so
			// no instance state is kept between calls.
			IList<FormaPagamento> formasPagto =
				DomainBaseNoRules<FormaPagamento, IFormaPagamentoRepository>.Repository.Listar();

			// A null result from the repository passes through as null rather than an empty list,
			// so callers must check for null.
			return formasPagto != null ? formasPagto.TransformList<FormaPagamentoContract>() : null;
		}

		/// <summary>
		/// Listar tipos de documento lançados em suas formas com base no código da forma de pagamento.
		/// </summary>
		/// <param name="codigoFormaPagamento">Código da forma de pagamento</param>
		/// <returns>Tipos de documentos lançados na forma de pagamento</returns>
		public IList<TipoDocumentoContract> ListarTiposDocumento(int codigoFormaPagamento)
		{
			IList<TipoDocumento> tiposDocumentos =
				DomainBaseNoRules<TipoDocumento, ITipoDocumentoRepository>.Repository.Listar(codigoFormaPagamento);

			// A null result is returned as null; an unknown codigoFormaPagamento is not rejected
			// here.
			return tiposDocumentos != null ? tiposDocumentos.TransformList<TipoDocumentoContract>() : null;
		}
	}
}
