/*
 * Reads TipoEntrega entries without any Orcamento: every entry through Listar, or a single one by
 * its string codigoTipoEntrega through Obter.
 */
using GalraRo.Core;
using GalraRo.Orcamento.Dominio.Entidades.Orcamento;
using System.Collections.Generic;
using System.ServiceModel;

namespace GalraRo.Orcamento.Dominio.Repositorios
{
    [ObjectMap("TipoEntregaRepository")]
    public interface ITipoEntregaRepository
    {
        IList<Entidades.TipoEntrega> Listar();

        Entidades.TipoEntrega Obter(string codigoTipoEntrega);
    }
}
