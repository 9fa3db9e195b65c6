/*
 * Reads address data through the Fenix integration. The bairro and classification lists open an
 * InvokeContext on the current session for a named remote class, and Spring's CacheResult
 * attribute caches what they return. The CEP lookup instead takes a dynamic "CEP" instance from
 * the session, sets the cleaned code on it and builds an Endereco from its getters.
 */
using Spring.Caching;
using GalraRo.Entidades.Comum;
using GalraRo.Repositorios.Comum;
using GalraRo.Integracao.Fenix;
using GalraRo.Data.Pagging;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace GalraRo.Dominio.Repositorios
{
	/// <summary>
	/// Repositório de classe de domínio Endereco 
	/// </summary>
	public class EnderecoRepository : GalraRo.Repositorios.Comum.IEnderecoRepository
	{
		#region Constantes
		
		/// <summary>
		/// Remote class names passed to InvokeContext.
		/// </summary>
		private const string EnderecoClasse = "Endereco";
		private const string EnderecoClienteClasse = "EnderecoCliente";
		#endregion
		#region Métodos

        /// <summary>
        /// The cache key includes the filter, so bairro "Centro" is cached under 'bairro=Centro',
        /// separately from other filters.
        /// </summary>
        [CacheResult("ListarBairrosPreCadastradosCache", "'bairro=' + #bairro")]
        public IList<Bairro> ListarBairrosPreCadastrados(string bairro = null)
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(true), EnderecoRepository.EnderecoClasse))
            {
                // Entities?. yields null rather than an empty list when the call returns no entity
                // collection.
                return context.List<Bairro>((o, c) => o.ObterListaBairros(bairro)).Entities?.ToList();
            }
        }

        /// <summary>
        /// The key is a constant, so one cached list serves every caller.
        /// </summary>
        [CacheResult("ListarClassificacoesCache", "'ListarClassificacoes'")]
        public IList<ClassificacaoEndereco> ListarClassificacoes()
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(true), EnderecoRepository.EnderecoClienteClasse))
            {
                return context.List<ClassificacaoEndereco>((o, c) => o.ObterListaClassificacao()).Entities?.ToList();
            }
        }

        public Endereco ObterEnderecoPorCep(string cep)
        {
            if (string.IsNullOrWhiteSpace(cep))
                return null;

            // Lookup is switched off unless this parameter equals "S".
            if (!Parametro.Igual("OBTER_ENDERECO_AUTOMATICAMENTE_PELO_CEP", "S"))
                return null;

            // For example, "01.310-100" becomes "01310100". Only dots and hyphens are removed.
            cep = cep.Replace(".", string.Empty).Replace("-", string.Empty);

            var context = FenixSession.GetCurrent(true);
            dynamic cepInstance = context.ObterInstancia("CEP");
            var valorDefinido = cepInstance.DefinirValor(cep);

            // Null or false means the code was not found. Any other value goes on to build the
            // address.
            if (valorDefinido == null || valorDefinido is bool && !(bool)valorDefinido)
                return null;
            var endereco = new Endereco
            {
                Cep = cep,
                Logradouro = string.Format("{0} {1}", cepInstance.ObterTipoLogradouro(), cepInstance.ObterLogradouro()).Trim()
            };
            endereco.Cidade = new Cidade { Codigo = cepInstance.ObterOIDCidade(), Nome = cepInstance.ObterCidade() };
            endereco.Bairro = cepInstance.ObterBairro();
            endereco.Estado = new Estado { Codigo = cepInstance.ObterOIDUF(), Sigla = cepInstance.ObterUF() };
            return endereco;
        }
        #endregion
    }
}
