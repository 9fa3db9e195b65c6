/*
 * Maps a user across three tables that share its key: USUARIO for the id, ITEM for name and
 * hierarchy, and web.Usuario for the admin flag.
 */
using System.Linq;
using FluentNHibernate.Mapping;
using GalraRo.Entidades.Seguranca;

namespace GalraRo.Dominio.Repositorios.Mapeamentos
{
    public class UsuarioMap : ClassMap<Usuario>
    {
        public UsuarioMap()
        {
            Table("USUARIO");
            Id(m => m.Codigo, "OID");

            Join("ITEM", j =>
            {
                // Optional outer join, so a user without an ITEM row still loads, with those
                // properties null.
                j.Fetch.Join().Optional();
                j.KeyColumn("OID");

                j.Map(m => m.Nome, "NOME");

                j.References(m => m.UsuarioSuperior, "RESCOPO").LazyLoad().Fetch.Select();
                // Subordinates share the RESCOPO column with UsuarioSuperior; removing one from
                // this collection clears its superior link.
                j.HasMany(m => m.Usuarios).KeyColumn("RESCOPO").LazyLoad().Fetch.Select().Cascade.SaveUpdate();
            });

            Join("web.Usuario", j =>
            {
                // The same applies to web.Usuario, keyed by CodigoUsuario.
                j.Fetch.Join().Optional();
                j.KeyColumn("CodigoUsuario");

                j.Map(m => m.Administrador, "Administrador");
            });
        }
    }
}
