/*
 * Service layer for franchise queries. Each method runs in a Spring transaction and returns
 * contracts transformed from domain results. The logged-in user's code comes from the credential
 * for the load listing, promotions are searched by the franchise's sales area as one unbounded
 * page, and message codes are looked up by NCM code.
 */
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Empresa.Franquia.Contratos;
using GalraRo.Entidades.Comum;
using GalraRo.Entidades.Empresa.Franquia;
using GalraRo.Entidades.Fiscal;
using GalraRo.Entidades.Produto.Preco;
using GalraRo.Produto.Contratos.Preco;
using GalraRo.Security;
using Spring.Transaction.Interceptor;

namespace GalraRo.Empresa.Franquia.Servicos
{
    /// <summary>
    /// Franchise loads: the valid loads of a franchise's CNPJ (each one logs the access), the valid
    /// promotions of a product in the franchise's sales area and the tax message code of an NCM.
    /// </summary>
    public class FranquiaService : IFranquiaService
    {
        /// <summary>
        /// The only read-write transaction of the three; the user's OidUsuario credential value is
        /// passed along with the CNPJ.
        /// </summary>
        [Transaction]
        public IList<CargaContract> ListarCargasValidas(string numeroCnpjFranquia)
        {
            var codigoUsuario = UsuarioLogado.Current.UserCredential.GetData<int>("OidUsuario");
            return Carga.ListarValidas(numeroCnpjFranquia, codigoUsuario).TransformList<CargaContract>();
        }

        [Transaction(ReadOnly = true)]
        public IList<OfertaProdutoContract> ListarGruposOfertasValidas(string codigoProduto, string numeroCpfCnpjFranquia)
        {
            var codigoAreaVenda = Pessoa.Repository.ObterCodigoAreaVendaFranquia(numeroCpfCnpjFranquia);
            // When the franchise has no sales area, CodigosAreaVenda stays null instead of an
            // empty list; page 1 with int.MaxValue as its size asks for every promotion at once.
            var filtros = new FiltrosListarOfertasProdutoContract
            {
                CodigoProduto = codigoProduto,
                CodigosAreaVenda = codigoAreaVenda.HasValue ? new List<int> { codigoAreaVenda.Value } : null,
                NumeroPagina = 1,
                TamanhoPagina = int.MaxValue
            };
            var promocoes = Promocao.Repository.ListarPromocoesProduto(filtros);
            // Returns null when the repository result or its Entities is null.
            return promocoes?.Entities?.TransformList<OfertaProdutoContract>();
        }

        [Transaction(ReadOnly = true)]
        public string BuscarCodigoMensagem(string codigoNCM)
        {
            return ClassificacaoFiscal.Repository.BuscarCodigoMensagem(codigoNCM);
        }
    }
}
