/*
 * Reads Carga rows through the base repository's NHibernate Session. It returns the loads of one
 * sales area that are flagged to be sent and whose deadline has not passed.
 */
using System;
using System.Collections.Generic;
using GalraRo.Core;
using GalraRo.Empresa.Franquia.Repositorios.Mapeamentos;
using GalraRo.Entidades.Empresa.Franquia;
using GalraRo.Repositorios.Empresa.Franquia;
using GalraRo.Spring.Data.NHibernate;
using GalraRo.Data;

namespace GalraRo.Empresa.Franquia.Repositorios
{

    public class CargaRepository : RepositoryBase<Carga>, ICargaRepository
    {
        public IList<Carga> ListarValidas(int codigoAreaVenda)
        {
            // All four restrictions are ANDed into one SQL query. A row whose DataLimite or Enviar
            // is null fails the comparisons and is dropped. An empty list comes back when nothing
            // matches.
            return Session.QueryOver<Carga>()
                .Where(q => q.DataLimite >= DateTime.Now.GetWithoutTime())
                .Where(q => q.AreaVenda.Codigo == codigoAreaVenda)
                .WhereRestrictionOn(q => q.Enviar).IsNotNull
                 .Where(q => q.Enviar == true).List();
           
        }
    }

}
