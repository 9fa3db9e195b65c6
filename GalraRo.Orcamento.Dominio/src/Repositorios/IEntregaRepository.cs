/*
 * Lists delivery routes for a quote as a plain IList of RoteiroEntrega, with no filter contract
 * and no PageMessage paging, unlike the other Listar methods in this folder.
 */
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Data.Pagging;
using GalraRo.Orcamento.Comum.Contratos;
using GalraRo.Orcamento.Dominio.Entidades;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;

namespace GalraRo.Orcamento.Dominio.Repositorios
{
    [ObjectMap("EntregaRepository")]
    public interface IEntregaRepository
    {
        #region Métodos Gerais

        IList<RoteiroEntrega> Listar(Entidades.Orcamento.Orcamento orcamento);

        #endregion
    }
}
