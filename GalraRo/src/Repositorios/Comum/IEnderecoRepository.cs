/*
 * Address contract, not built on IRepositoryBase, that lists Bairro and ClassificacaoEndereco
 * values and looks up an Endereco from a CEP string.
 */
using GalraRo.Core;
using GalraRo.Entidades.Comum;
using System.Collections.Generic;

namespace GalraRo.Repositorios.Comum
{
    [ObjectMap("EnderecoRepository")]
    public interface IEnderecoRepository
    {
        /// <summary>
        /// The bairro filter defaults to null, so callers may leave it out.
        /// </summary>
        IList<Bairro> ListarBairrosPreCadastrados(string bairro = null);
        IList<ClassificacaoEndereco> ListarClassificacoes();
        Endereco ObterEnderecoPorCep(string cep);
    }
}
