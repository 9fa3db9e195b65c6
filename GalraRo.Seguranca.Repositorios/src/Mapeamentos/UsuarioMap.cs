/*
 * Builds one Usuario entity from two tables: the base Usuario table keyed by OID, and web.Usuario
 * for Administrador.
 */
using GalraRo.Entidades.Seguranca;
using FluentNHibernate.Mapping;

namespace GalraRo.Seguranca.Repositorios.Mapeamentos
{
    /// <summary>
    /// Mapeamento para Usuario
    /// </summary>
    public class UsuarioMap : ClassMap<Usuario>
    {
        public UsuarioMap()
        {
            Table("Usuario");
            Id(m => m.Codigo, "OID");

            // The web.Usuario row is matched through CodigoUsuario = OID. Because the join is
            // optional, users without that row still load, with Administrador left empty.
            Join("web.Usuario", j =>
            {
                j.Fetch.Join().Optional(); // LEFT JOIN            
                j.KeyColumn("CodigoUsuario");
                j.Map(m => m.Administrador, "Administrador");                
            });
        }
    }
}
