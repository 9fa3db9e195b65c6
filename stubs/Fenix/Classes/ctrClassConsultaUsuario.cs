// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "ctrClassConsultaUsuario": the query of users and groups. Filters: part of the name or log-in
// (cFiltroUsuario), the groups of a user (nFiltroOIDGrupo: that user's OID) and the users and groups
// under one (nFiltroOIDUsuario: their superior's OID; 1, the root, gives the main groups).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class ctrClassConsultaUsuario : ObjetoNegocio
    {
        public string cFiltroUsuario { get; set; }

        public int nFiltroOIDGrupo { get; set; }

        public int nFiltroOIDUsuario { get; set; }

        public string Consultar()
        {
            var usuarios = Dados.Linhas("usuarios").AsEnumerable();

            if (!string.IsNullOrEmpty(cFiltroUsuario))
                usuarios = usuarios.Where(u => Contem((string)u["nome"], cFiltroUsuario) || Contem((string)u["login"], cFiltroUsuario));

            if (nFiltroOIDGrupo > 0)
            {
                var grupos = (Dados.Linhas("usuarios").FirstOrDefault(u => (int)u["oid"] == nFiltroOIDGrupo)?["grupos"] as JArray)?.Select(g => (int)g).ToList();
                usuarios = usuarios.Where(u => grupos != null && grupos.Contains((int)u["oid"]));
            }

            if (nFiltroOIDUsuario > 0)
                usuarios = usuarios.Where(u => (int?)u["oidSuperior"] == nFiltroOIDUsuario);

            return Listar(usuarios.Select(u => new JObject { ["oid"] = u["oid"], ["nome"] = u["nome"] }));
        }
    }
}
