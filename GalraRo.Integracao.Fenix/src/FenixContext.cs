/*
 * Wraps one Fenix system object for a unit of work: on construction it applies the return-data
 * type, connects to the database and, only in test mode or inside a job, logs in with the
 * configured credentials. IdSessao, set by a login or by the caller, gates ObterInstancia, which
 * initializes each Fenix object with that id. The context also keeps a per-context bag of session
 * objects and a per-class cache of Fenix objects. Fechar clears both, the connection and the
 * system object; Dispose routes there, so a using block ends the session.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using GalraRo.Comum;
using GalraRo.Core.Exceptions;

namespace GalraRo.Integracao.Fenix
{
    public class FenixContext : IDisposable
    {
        public int IdSessao {get; set;}

        private fenix.SistemaFenix _sistemaFenixInstance;
        /// <summary>
        /// Static, so page size and return type set through any context apply to all of them, and
        /// Fechar never resets it.
        /// </summary>
        private static fenix.ConfiguracaoFenix _configuracaoFenix;

        private fenix.ConstrutorFenix _contrutorFenix;

        private ConcurrentDictionary<string, Object> _instances = new ConcurrentDictionary<string, object>();

        private ConcurrentDictionary<string, Object> _instanciasCacheadas = new ConcurrentDictionary<string, object>();

        private Object _connection;

        /// <summary>
        /// The order matters: IniciarSessao logs in through the connection opened just before it.
        /// </summary>
        public FenixContext()
        {
            IniciarConfiguracao();

            AbrirConexao();

            IniciarSessao();
        }

        /// <summary>
        /// IdSessao is assigned after the chained constructor, so a given id replaces any id from
        /// the automatic login.
        /// </summary>
        public FenixContext(int idSessao) : this()
        {
            IdSessao = idSessao;
        }

        private void IniciarConfiguracao()
        {
            if (!String.IsNullOrEmpty(FenixConfig.TipoRetornoDados))
            {
                DefinirTipoRetornoDados(FenixConfig.TipoRetornoDados);
            }
        }

        private void IniciarSessao()
        {
            // Outside test mode and outside a job context no login happens, and IdSessao stays 0
            // until a caller logs in or sets it.
            if (!FenixConfig.Teste && (Core.Contexts.Context.Current == null || !Core.Contexts.Context.Current.IsInJobContext)) return;

            if(FazerLoginUsuario(FenixConfig.Usuario, FenixConfig.Senha, FenixConfig.Estacao) <= 0)
            {
                // Releases the connection before the failure escapes the constructor.
                Fechar();

                throw new Exception("Não foi possível abrir a sessão do usuário.");
            }
        }

        public void AbrirConexao()
        {
            // Opens at most once; Fechar nulls the connection, so a later call connects again on a
            // fresh system object.
            if(_connection != null) return;
            
            _connection = SistemaFenixInstance.ConectarBanco(FenixConfig.ConnectionString);
        }

        public fenix.SistemaFenix SistemaFenixInstance
        {
            get
            {
                if (_sistemaFenixInstance != null)
                    return _sistemaFenixInstance;

                // new on the coclass is COM activation by its CLSID (99BAD851-9B21-4FBE-9A30-D3BEA77AAD37);
                // Mono has none, so this reaches the in-process stand-in.
                _sistemaFenixInstance = new fenix.SistemaFenix();

                return _sistemaFenixInstance;
            }
        }

        public fenix.ConfiguracaoFenix Configuracao
        {
            get
            {
                if (_configuracaoFenix != null)
                    return _configuracaoFenix;

                // COM activation by CLSID 32B272AE-E082-4AA2-8EC4-E1284EA9B107, as above.
                _configuracaoFenix = new fenix.ConfiguracaoFenix();
                
                return _configuracaoFenix;
            }
        }

        public Boolean SessaoAberta
        {
            get
            {
                return IdSessao > 0;
            }
        }

        public String LogUsuario
        {
            get
            {
                return SistemaFenixInstance?.LogUsuario;
            }
        }

        public Object ObterInstancia(String classe, Boolean cachearInstancia = false)
        {
            if (IdSessao <= 0)
                throw new Exception(string.Format("Não é possível criar uma instância da classe {0}, a sessão não está iniciada.", classe));

            // With caching, the object for a class name is created once per context and reused;
            // either way Inicializar runs on every call with the current session id.
            dynamic instance = cachearInstancia
                ? _instanciasCacheadas.GetOrAdd(classe, c => (Object)FenixFactory.GetOrCreateInstance(c, false))
                : FenixFactory.GetOrCreateInstance(classe, false);

            instance.Inicializar(IdSessao);

            return instance;
        }

        public void Fechar()
        {
            // Logoff happens only in test mode; IdSessao itself is not reset here.
            if (FenixConfig.Teste && SessaoAberta)
                FazerLogoffUsuario();

            _sistemaFenixInstance = null;
            _connection = null;
            _instances?.Clear();
            _instanciasCacheadas?.Clear();
        }

        public void Dispose()
        {
            Fechar();
        }

        public void DefinirTamanhoPagina(Int32 tamanho)
        {
            Configuracao.DefinirTamanhoPagina(tamanho);
        }

        public void DefinirTipoRetornoDados(String tipoRetornoDados)
        {
            Configuracao.DefinirTipoRetornoDados(tipoRetornoDados);
        }

        public Int32 FazerLoginUsuario(String usuario, String senha, String estacao)
        {
            using (var invoke = new InvokeContext(this, SistemaFenixInstance))
            {
                dynamic retorno = invoke.Call(i => i.FazerLoginUsuario(usuario, senha, estacao, FenixConfig.Sistema, FenixConfig.VersaoAplicacao), true, false, null);

                // A null or DBNull result leaves idSessao empty, which yields 0 below.
                Int32? idSessao = retorno != null && retorno.GetType() != typeof(DBNull) ? retorno : null;

                // A user message from the call is raised before any other errors.
                invoke.ThrowUserMessageIfExists();
                invoke.ThrowErrorsIfExists();

                // A zero or negative id leaves the previous IdSessao in place.
                if (idSessao.HasValue && idSessao.Value > 0)
                    IdSessao = idSessao.Value;

                return idSessao.HasValue ? idSessao.Value : 0;
            }
        }

        /// <summary>
        /// Log in from this machine's station (fenixConfig estacao); false when the id is 0.
        /// </summary>
        public Boolean FazerLoginUsuario(String usuario, String senha)
        {
            return FazerLoginUsuario(usuario, senha, FenixConfig.Estacao) > 0;
        }

        /// <summary>
        /// Checks a user's password by a login of its own, ended at once, so this context's
        /// session is untouched. A refused login is false.
        /// </summary>
        public Boolean ValidarSenhaUsuario(String login, String senha)
        {
            // The new context runs the normal constructor, so it connects on its own and is closed
            // by Dispose.
            using (var contexto = new FenixContext())
            {
                try
                {
                    if (contexto.FazerLoginUsuario(login, senha, FenixConfig.Estacao) <= 0)
                        return false;

                    contexto.FazerLogoffUsuario();
                    return true;
                }
                catch (DomainLayerException)
                {
                    // Only DomainLayerException counts as a refused login; other exceptions
                    // propagate.
                    return false;
                }
            }
        }

        /// <summary>
        /// Version of the fenix.dll found in fenixConfig's fenixDllPath; null when there is none.
        /// </summary>
        public String ObterVersaoDll()
        {
            return FenixConfig.VersaoDll;
        }

        /// <summary>
        /// Lists of a Fenix object asked through the context (GalraRo.Venda.Repositorios.Orcamento quote code); GalraRo.Orcamento.Dominio.Repositorio.Fenix makes the same
        /// calls on the object itself.
        /// </summary>
        public String BuscarLista(dynamic objeto)
        {
            return objeto.BuscarLista();
        }

        public String BuscarListaSituacaoOrcamento(dynamic orcamento)
        {
            return orcamento.BuscarListaSituacaoOrcamento(new { });
        }

        public String ObterListaSituacaoVenda(dynamic consulta)
        {
            return consulta.ObterListaSituacaoVenda(new { });
        }

        public void FazerLogoffUsuario()
        {
            // Reads the field, not the property, so logoff never creates a system object just to
            // log off.
            if(_sistemaFenixInstance == null || !SessaoAberta) return;

            SistemaFenixInstance.FazerLogoffUsuario();
        }

        public void AdicionarInstanciaSessao(String key, Object instance)
        {
            // With a duplicate key the first instance is kept and the new one is dropped.
            _instances.TryAdd(key, instance);
        }

        public T ObterInstanciaSessao<T>(String key)
        {
            var instance = ObterInstanciaSessao(key);

            if (instance == null)
                return default(T);

            // A stored object of another type throws InvalidCastException; a missing or null key
            // gives default(T).
            return (T)instance;
        }

        public Object ObterInstanciaSessao(String key)
        {
            // Null or empty keys and unknown keys give null instead of throwing.
            if (String.IsNullOrEmpty(key) || _instances == null || !_instances.ContainsKey(key))
                return null;

            return _instances[key];
        }

        public void RemoverInstanciaSessao(String key)
        {
            if (_instances == null || !_instances.Any())
                return;

            Object obj;

            // A key that is not present is ignored.
            _instances.TryRemove(key, out obj);
        }

        public Object ObterUsuarioLogado()
        {
            return SistemaFenixInstance.ObterObjetoUsuario();
        }
    }
}
