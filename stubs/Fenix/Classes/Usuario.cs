// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "Usuario": the user of the session it is initialized with (log in reads it).
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class Usuario : ObjetoNegocio
    {
        private JObject _usuario;

        public override bool Inicializar(int idSessao)
        {
            base.Inicializar(idSessao);
            _usuario = Sessao.Usuario;
            return true;
        }

        public int OIDUsuario => (int?)_usuario?["oid"] ?? 0;

        public int OIDFilial => (int?)_usuario?["oidFilial"] ?? 0;

        public int OIDEmpresa => (int?)_usuario?["oidEmpresa"] ?? 0;

        public string cNome => (string)_usuario?["nome"];

        /// <summary>OIDs of the branches the user may work on, comma-separated; the user's own branch when the row names none.</summary>
        public string cOidFiliaisAutorizadas => (string)_usuario?["filiaisAutorizadas"] ?? OIDFilial.ToString();

        /// <summary>Code of the user's branch.</summary>
        public string ObterIDFilialUsuario() => (string)FilialUsuario()?["filial"];

        public string ObterNomeFilialUsuario() => (string)FilialUsuario()?["nome"];

        private JObject FilialUsuario()
        {
            return Dados.Linhas("filiais").FirstOrDefault(f => (int)f["oid"] == OIDFilial);
        }
    }
}
