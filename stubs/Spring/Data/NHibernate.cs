// A small working replacement of Spring.NET's NHibernate integration, written for GalraRo:
// LocalSessionFactoryObject (builds the session factory from its configured properties and calls
// PostProcessConfiguration), HibernateTransactionManager (the transaction that [Transaction] opens,
// with its session bound to the thread), HibernateTemplate and HibernateDaoSupport, generic and not,
// which work on the bound session (or, outside a transaction, on a session of their own per call).
using System;
using System.Collections;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Cfg;
using Spring.Data.Common;
using Spring.Objects.Factory;
using Spring.Transaction;
using Spring.Transaction.Interceptor;

namespace Spring.Data.NHibernate
{
    /// <summary>
    /// Fabrica a ISessionFactory: quem pede este objeto pelo nome (ou ref) recebe a fábrica de sessões.
    /// </summary>
    public class LocalSessionFactoryObject : IFactoryObject, IDisposable
    {
        private ISessionFactory _fabrica;

        /// <summary>De onde vem a connection string.</summary>
        public IDbProvider DbProvider { get; set; }

        /// <summary>Assemblies com mapeamentos hbm.xml embutidos.</summary>
        public string[] MappingAssemblies { get; set; }

        /// <summary>Propriedades do NHibernate (dialect, connection.driver_class, ...).</summary>
        public IDictionary HibernateProperties { get; set; }

        object IFactoryObject.GetObject()
        {
            lock (this)
            {
                if (_fabrica == null)
                {
                    var configuracao = new Configuration();
                    if (HibernateProperties != null)
                        foreach (DictionaryEntry propriedade in HibernateProperties)
                            configuracao.SetProperty(propriedade.Key.ToString(), propriedade.Value.ToString());
                    if (DbProvider != null)
                        configuracao.SetProperty(global::NHibernate.Cfg.Environment.ConnectionString, DbProvider.ConnectionString);
                    if (MappingAssemblies != null)
                        foreach (var assembly in MappingAssemblies)
                            configuracao.AddAssembly(assembly);

                    PostProcessConfiguration(configuracao);
                    _fabrica = configuracao.BuildSessionFactory();
                }
                return _fabrica;
            }
        }

        Type IFactoryObject.ObjectType => typeof(ISessionFactory);

        protected virtual void PostProcessConfiguration(Configuration config)
        {
        }

        public void Dispose()
        {
            _fabrica?.Dispose();
            _fabrica = null;
        }
    }

    /// <summary>
    /// O gerenciador das transações de [Transaction] sobre a fábrica de sessões SessionFactory.
    /// </summary>
    public class HibernateTransactionManager
    {
        public ISessionFactory SessionFactory { get; set; }

        /// <summary>
        /// Required entra na transação em curso; sem uma (ou com RequiresNew) abre sessão e
        /// transação, confirma no retorno e desfaz numa exceção.
        /// </summary>
        internal object Executar(TransactionAttribute atributo, Func<object> chamada)
        {
            if (atributo.TransactionPropagation == TransactionPropagation.Required && SessoesVinculadas.Atual(SessionFactory) != null)
                return chamada();

            using (var sessao = SessionFactory.OpenSession())
            {
                if (atributo.ReadOnly)
                    sessao.FlushMode = FlushMode.Manual;
                var transacao = sessao.BeginTransaction(atributo.IsolationLevel);

                object retorno;
                SessoesVinculadas.Vincular(SessionFactory, sessao);
                try
                {
                    retorno = chamada();
                }
                catch
                {
                    transacao.Rollback();
                    throw;
                }
                finally
                {
                    SessoesVinculadas.Desvincular();
                }

                transacao.Commit();
                return retorno;
            }
        }
    }

    /// <summary>
    /// As sessões das transações em curso nesta thread, a mais recente por último.
    /// </summary>
    internal static class SessoesVinculadas
    {
        [ThreadStatic]
        private static List<KeyValuePair<ISessionFactory, ISession>> _sessoes;

        internal static ISession Atual(ISessionFactory fabrica)
        {
            if (_sessoes != null)
                for (int i = _sessoes.Count - 1; i >= 0; i--)
                    if (_sessoes[i].Key == fabrica)
                        return _sessoes[i].Value;
            return null;
        }

        internal static void Vincular(ISessionFactory fabrica, ISession sessao)
        {
            (_sessoes ?? (_sessoes = new List<KeyValuePair<ISessionFactory, ISession>>())).Add(new KeyValuePair<ISessionFactory, ISession>(fabrica, sessao));
        }

        internal static void Desvincular()
        {
            _sessoes.RemoveAt(_sessoes.Count - 1);
        }

        /// <summary>
        /// Roda a ação na sessão vinculada; sem transação, numa sessão própria, gravada e fechada no fim.
        /// </summary>
        internal static T Executar<T>(ISessionFactory fabrica, Func<ISession, T> acao)
        {
            var sessao = Atual(fabrica);
            if (sessao != null)
                return acao(sessao);

            using (sessao = fabrica.OpenSession())
            {
                var retorno = acao(sessao);
                sessao.Flush();
                return retorno;
            }
        }

        /// <summary>
        /// A sessão vinculada ou, fora de transação, uma sessão nova que fica com quem a pediu.
        /// </summary>
        internal static ISession Obter(ISessionFactory fabrica)
        {
            return Atual(fabrica) ?? fabrica.OpenSession();
        }
    }

    public delegate object HibernateDelegate(ISession session);

    public class HibernateTemplate
    {
        public HibernateTemplate(ISessionFactory sessionFactory)
        {
            SessionFactory = sessionFactory;
        }

        public ISessionFactory SessionFactory { get; set; }

        public object Execute(HibernateDelegate action)
        {
            return SessoesVinculadas.Executar(SessionFactory, s => action(s));
        }
    }
}

namespace Spring.Data.NHibernate.Support
{
    public abstract class HibernateDaoSupport
    {
        public ISessionFactory SessionFactory
        {
            get { return HibernateTemplate?.SessionFactory; }
            set { HibernateTemplate = new HibernateTemplate(value); }
        }

        public HibernateTemplate HibernateTemplate { get; set; }

        protected ISession Session => SessoesVinculadas.Obter(SessionFactory);
    }
}

namespace Spring.Data.NHibernate.Generic
{
    public delegate T HibernateDelegate<T>(ISession session);

    public delegate IList<T> FindHibernateDelegate<T>(ISession session);

    public class HibernateTemplate
    {
        public HibernateTemplate(ISessionFactory sessionFactory)
        {
            SessionFactory = sessionFactory;
        }

        public ISessionFactory SessionFactory { get; set; }

        public T Execute<T>(HibernateDelegate<T> action)
        {
            return SessoesVinculadas.Executar(SessionFactory, s => action(s));
        }

        public IList<T> ExecuteFind<T>(FindHibernateDelegate<T> action)
        {
            return SessoesVinculadas.Executar(SessionFactory, s => action(s));
        }

        public void Load(object entity, object id)
        {
            SessoesVinculadas.Executar(SessionFactory, s => { s.Load(entity, id); return entity; });
        }

        public IList<T> LoadAll<T>()
        {
            return SessoesVinculadas.Executar(SessionFactory, s => s.CreateCriteria(typeof(T)).List<T>());
        }

        public void Update(object entity)
        {
            SessoesVinculadas.Executar(SessionFactory, s => { s.Update(entity); return entity; });
        }

        public void SaveOrUpdate(object entity)
        {
            SessoesVinculadas.Executar(SessionFactory, s => { s.SaveOrUpdate(entity); return entity; });
        }

        public void Flush()
        {
            SessoesVinculadas.Executar(SessionFactory, s => { s.Flush(); return s; });
        }

        public void Delete(object entity)
        {
            SessoesVinculadas.Executar(SessionFactory, s => { s.Delete(entity); return entity; });
        }

        /// <summary>
        /// Apaga todos os objetos que a consulta HQL devolve; retorna quantos.
        /// </summary>
        public int Delete(string queryString)
        {
            return SessoesVinculadas.Executar(SessionFactory, s => s.Delete(queryString));
        }
    }
}

namespace Spring.Data.NHibernate.Generic.Support
{
    public abstract class HibernateDaoSupport
    {
        public ISessionFactory SessionFactory
        {
            get { return HibernateTemplate?.SessionFactory; }
            set { HibernateTemplate = new HibernateTemplate(value); }
        }

        public HibernateTemplate HibernateTemplate { get; set; }

        protected ISession Session => SessoesVinculadas.Obter(SessionFactory);
    }
}
