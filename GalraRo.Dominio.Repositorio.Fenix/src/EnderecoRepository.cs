/*
 * Reads address data through the current Fenix session. It looks up a postal code on a "CEP"
 * instance and builds an Endereco from it, and it lists address classifications and pre-registered
 * neighbourhoods from the "Endereco" class through an InvokeContext. A system parameter switches
 * the lookup on or off, and the classification list is cached.
 */
using System.Collections.Generic;
using System.Linq;
using GalraRo.Dominio.Entidades;
using GalraRo.Dominio.Regras;
using GalraRo.Dominio.Repositorios;
using GalraRo.Integracao.Fenix;
using Spring.Caching;
using GalraRo.Spring.Data;
using GalraRo.Data.Pagging;

namespace GalraRo.Dominio.Repositorio.Fenix
{
    public class EnderecoRepository : IEnderecoRepository
    {
        private const string EnderecoClasse = "Endereco";

        public Entidades.Endereco ObterEnderecoPorCep(string cep)
        {
            if (string.IsNullOrWhiteSpace(cep))
                return null;

            // The lookup goes ahead only when OBTER_ENDERECO_AUTOMATICAMENTE_PELO_CEP equals "S";
            // any other value returns null.
            if (DomainBase<Parametro, IParametroRepository, IParametroRules>.Repository.ObterParametro("OBTER_ENDERECO_AUTOMATICAMENTE_PELO_CEP", true) != "S")
                return null;

            // Dots and hyphens are removed, so "12.345-678" becomes "12345678", which is also the
            // Cep stored on the result.
            cep = cep.Replace(".", string.Empty).Replace("-", string.Empty);
            dynamic instanciaCep = FenixSession.GetCurrent().ObterInstancia("CEP", false);
            dynamic retorno = instanciaCep.DefinirValor(cep);
            // DefinirValor signals not found with null or false; any other result lets the getters
            // below read that postal code's data.
            if (retorno == null || (retorno is bool && !(bool)retorno)) return null;

            // Logradouro joins type and name with a space and trims it, so an empty type leaves no
            // leading space.
            var endereco = new Endereco
                               {
                                   Cep = cep,
                                   Logradouro = ((string)string.Format("{0} {1}", instanciaCep.ObterTipoLogradouro(), instanciaCep.ObterLogradouro())).Trim(),
                                   Cidade = new Cidade
                                                {
                                                    Codigo = instanciaCep.ObterOIDCidade(),
                                                    Nome = instanciaCep.ObterCidade()
                                                },
                                   Bairro = instanciaCep.ObterBairro(),
                                   Estado = new Estado()
                                                {
                                                    Codigo = instanciaCep.ObterOIDUF(),
                                                    Sigla = instanciaCep.ObterUF()
                                                },
                               };

            return endereco;
        }


        /// <summary>
        /// The key is the constant 'ListarClassificacoes', so every call shares one cached entry.
        /// </summary>
        [CacheResult("ListarClassificacoesCache", "'ListarClassificacoes'")]
        public IList<ClassificacaoEndereco> ListarClassificacoes()
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(), EnderecoClasse))
            {
                // The null-conditional operators return null instead of throwing when List or
                // Entities is null; ToList runs before the context is disposed.
                return context.List<ClassificacaoEndereco>(
                    (o, c) => o.ObterListaClassificacao())?.Entities?.ToList();
            }
        }

        public IList<Bairro> ListarBairrosPreCadastrados()
        {
            using (var context = new InvokeContext(FenixSession.GetCurrent(), EnderecoClasse))
            {
                // Same pattern as ListarClassificacoes, but with no cache attribute.
                return context.List<Bairro>(
                    (o, c) => o.ObterListaBairros())?.Entities?.ToList();
            }
        }
    }
}
