/*
 * Repository contract for Pessoa entities, with lookups by int code and by a CPF/CNPJ number
 * string.
 */
using GalraRo.Core;
using GalraRo.Data;
using GalraRo.Entidades.Comum;

namespace GalraRo.Repositorios.Comum
{
    [ObjectMap("PessoaRepository")]
    public interface IPessoaRepository : IRepositoryBase<Pessoa>
    {
        Pessoa Obter(int codigo);
        Pessoa ObterPorCpfCnpj(string numeroCpfCnpj);
        /// <summary>
        /// The nullable int return lets this call yield null instead of an area code.
        /// </summary>
        int? ObterCodigoAreaVendaFranquia(string cnpjFranquia);
    }
}
