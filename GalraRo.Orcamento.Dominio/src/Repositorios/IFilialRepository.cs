/*
 * Marked ObjectMap("FilialRepository"); returns one Filial for a given code string, or every
 * branch as a list.
 */
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;

namespace GalraRo.Orcamento.Dominio.Repositorios
{
    [ObjectMap("FilialRepository")]
    public interface IFilialRepository
    {
        Filial ObterFilial(string codigoFilial);

        IList<Filial> ListarFiliais();
    }
}
