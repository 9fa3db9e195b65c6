/*
 * Address lookups: one address by its CEP string, plus lists of address classifications and of
 * pre-registered neighbourhoods.
 */
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Dominio.Entidades;

namespace GalraRo.Dominio.Repositorios
{
    [ObjectMapAttribute("EnderecoRepository")]
    public interface IEnderecoRepository
    {
        Endereco ObterEnderecoPorCep(string cep);
        IList<ClassificacaoEndereco> ListarClassificacoes();
        IList<Bairro> ListarBairrosPreCadastrados();
    }
}
