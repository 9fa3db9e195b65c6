// A plain stand-in for a host program, written for GalraRo: the legacy ERP "Fenix", class
// "Usuario": the user of the session it is initialized with (log in reads it), or the user or group
// it is positioned on by Definir; its changes (password, groups, main group) are kept until Gravar.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace fenix
{
    public class Usuario : ObjetoNegocio
    {
        private JObject _usuario;
        private JObject _edicao;

        public override bool Inicializar(int idSessao)
        {
            base.Inicializar(idSessao);
            _usuario = Sessao.Usuario;
            return true;
        }

        /// <summary>Positions on the user (or group) of this OID.</summary>
        public bool Definir(int oid)
        {
            _usuario = Dados.Linhas("usuarios").FirstOrDefault(u => (int)u["oid"] == oid);
            _edicao = (JObject)_usuario?.DeepClone();
            return _usuario != null || Recusar(string.Format("Usuário {0} não encontrado.", oid));
        }

        public int OIDUsuario => (int?)_usuario?["oid"] ?? 0;

        public int OIDFilial => (int?)_usuario?["oidFilial"] ?? 0;

        public int OIDEmpresa => (int?)_usuario?["oidEmpresa"] ?? 0;

        public string cNome => (string)_usuario?["nome"];

        /// <summary>OIDs of the branches the user may work on, comma-separated; the user's own branch when the row names none.</summary>
        public string cOidFiliaisAutorizadas => (string)_usuario?["filiaisAutorizadas"] ?? OIDFilial.ToString();

        public string CodigoEmpresa => (string)Empresa()?["codigo"];

        public string NomeEmpresa => (string)Empresa()?["nome"];

        /// <summary>Code of the user's branch.</summary>
        public string ObterIDFilialUsuario() => (string)FilialUsuario()?["filial"];

        public int ObterOIDFilialUsuario() => OIDFilial;

        public string ObterNomeFilialUsuario() => (string)FilialUsuario()?["nome"];

        public int? ObterGrupoPrincipal() => (int?)_usuario?["oidGrupoPrincipal"];

        public bool DefinirGrupoPrincipal(int oidGrupo)
        {
            if (!Grupo(oidGrupo))
                return false;

            Edicao()["oidGrupoPrincipal"] = oidGrupo;
            return true;
        }

        public bool AdicionarGrupo(int oidGrupo)
        {
            if (!Grupo(oidGrupo))
                return false;

            var grupos = Grupos();
            if (!grupos.Any(g => (int)g == oidGrupo))
                grupos.Add(oidGrupo);
            return true;
        }

        public bool RemoverGrupo(int oidGrupo)
        {
            var grupos = Grupos();
            grupos.Where(g => (int)g == oidGrupo).ToList().ForEach(g => g.Remove());
            return true;
        }

        public bool DefinirSenha(string senha)
        {
            Edicao()["senha"] = senha;
            return true;
        }

        /// <summary>Writes the changes made since Definir into the user's row.</summary>
        public bool Gravar()
        {
            if (_usuario == null || _edicao == null)
                return Recusar("Nenhum usuário para gravar.");

            foreach (var campo in _edicao.Properties())
                _usuario[campo.Name] = campo.Value.DeepClone();
            return true;
        }

        private JObject Edicao()
        {
            return _edicao ?? throw Falha("Usuário não definido.", "Edicao");
        }

        private JArray Grupos()
        {
            return Edicao()["grupos"] as JArray ?? (JArray)(Edicao()["grupos"] = new JArray());
        }

        private bool Grupo(int oid)
        {
            return Dados.Linhas("usuarios").Any(u => (int)u["oid"] == oid && (bool?)u["grupo"] == true)
                || Recusar(string.Format("Grupo {0} não encontrado.", oid));
        }

        private JObject FilialUsuario()
        {
            return Dados.Linhas("filiais").FirstOrDefault(f => (int)f["oid"] == OIDFilial);
        }

        private JObject Empresa()
        {
            return Dados.Linhas("empresas").FirstOrDefault(e => (int)e["oid"] == OIDEmpresa);
        }
    }
}
