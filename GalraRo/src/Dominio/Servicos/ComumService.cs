/*
 * Application service that reads cities, states, parameters, addresses, neighborhoods, payment
 * forms and document types from repositories reached through the static DomainBase,
 * DomainBaseNoRules accessors and converts entities into contract objects with TransformHelper.
 * Each method runs on its own and keeps no state between calls. Wherever a repository returns
 * null, the method returns null instead of an empty list or object, so callers must check for
 * null.
 */
using GalraRo.Comum.Contratos;
using GalraRo.Core;
using GalraRo.Dominio.Entidades;
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Servicos.Spec;
using GalraRo.Spring.Data;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Dominio.Servicos
{
    /// <summary>
    /// Servicos
    /// </summary>
    public class ComumService : IComumService
    {
        #region Methods

        public IList<CidadeContract> ListarCidades(int codigoEstado)
        {
            // Cities are filtered by the state code; no check is made that the state exists, so
            // the result depends wholly on the repository.
            var cidades = DomainBase<Cidade, ICidadeRepository, ICidadeRules>.Repository.ListarCidadesPorEstado(codigoEstado);
            if (cidades == null)
            {
                return null;
            }

            return TransformHelper.TransformList<CidadeContract>(cidades);
        }

        public IList<EstadoContract> ListarEstados()
        {
            var estados = DomainBase<Estado, IEstadoRepository, IEstadoRules>.Repository.ListarEstados();
            if (estados == null)
            {
                return null;
            }
            return TransformHelper.TransformList<EstadoContract>(estados);
        }

        /// <summary>
        /// Wraps the single name in a one-item list and reuses ObterParametros, returning the Valor
        /// of the first entry; a missing parameter gives whatever value the repository returned for
        /// it, not necessarily null.
        /// </summary>
        public string ObterParametro(string nomeInterno, bool usarCache = true)
        {
            var parametros = ObterParametros(new List<string>() { nomeInterno }, usarCache);
            if (parametros == null || !parametros.Any())
            {
                return null;
            }

            return parametros.First().Valor;
        }

        public IList<ParametroContract> ObterParametros(IList<string> nomes, bool usarCache = true)
        {
            // A null or empty name list returns null rather than an empty list.
            if (nomes == null || !nomes.Any())
            {
                return null;
            }

            var retorno = new List<ParametroContract>();
            // One repository call per name in input order; duplicate names produce duplicate
            // entries, and each contract keeps its name even when the value found is null.
            foreach (string nome in nomes)
            {
                retorno.Add(new ParametroContract()
                {
                    Nome = nome,
                    Valor = DomainBase<Parametro, IParametroRepository, IParametroRules>.Repository.ObterParametro(nome, usarCache)
                });
            }

            return retorno;
        }


        public EnderecoContract ObterEnderecoPorCep(string cep)
        {
            // The CEP is passed on as given, with no formatting or validation here.
            var endereco = DomainBase<Endereco, IEnderecoRepository, IEnderecoRules>.Repository.ObterEnderecoPorCep(cep);
            if (endereco == null)
            {
                return null;
            }

            return TransformHelper.Transform<EnderecoContract>(endereco);
        }

        public IList<ClassificacaoEnderecoContract> ListarClassificacoesEndereco()
        {
            var classificacoes = DomainBase<Endereco, IEnderecoRepository, IEnderecoRules>.Repository.ListarClassificacoes();
            if (classificacoes == null)
            {
                return null;
            }

            return TransformHelper.TransformList<ClassificacaoEnderecoContract>(classificacoes);
        }

        public IList<BairroContract> ListarBairrosPreCadastrados()
        {
            // Bairro has no rules type, so the repository comes from DomainBaseNoRules with the
            // address repository.
            var bairros = DomainBaseNoRules<Bairro, IEnderecoRepository>.Repository.ListarBairrosPreCadastrados();
            if (bairros == null)
            {
                return null;
            }

            return TransformHelper.TransformList<BairroContract>(bairros);
        }

        public IList<FormaPagamentoContract> ListarFormasPagamento()
        {
            var formasPagamento = DomainBaseNoRules<FormaPagamento, IFormaPagamentoRepository>.Repository.Listar();
            if (formasPagamento == null)
            {
                return null;
            }

            return TransformHelper.TransformList<FormaPagamentoContract>(formasPagamento);
        }

        public IList<TipoDocumentoContract> ListarTiposDocumento(int codigoFormaPagamento)
        {
            // This list holds TipoDocumento entities filtered by the payment form code, converted
            // to document type contracts.
            var formasPagamento = DomainBaseNoRules<TipoDocumento, ITipoDocumentoRepository>.Repository.Listar(codigoFormaPagamento);
            if (formasPagamento == null)
            {
                return null;
            }

            return TransformHelper.TransformList<TipoDocumentoContract>(formasPagamento);
        }

        #endregion Methods
    }
}
