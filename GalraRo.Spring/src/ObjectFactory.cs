using Castle.DynamicProxy;
using GalraRo.Core;
using GalraRo.Core.Contexts;
using GalraRo.Core.Security.Credentials;
using GalraRo.Core.Services.Exceptions;
using GalraRo.Spring.AutoConfig;
using GalraRo.Spring.Services;
using Spring.Aop.Framework;
using Spring.Aop.Framework.DynamicProxy;
using Spring.Context.Support;
using Spring.Objects.Factory.Support;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Web;

namespace GalraRo.Spring
{
    #region ObjectFactory

    /// <summary>
    /// Classe fachada para acessar o container de injeção de independências, 
    /// provendo agilidade ao método get. 
    /// Esta classe faz uso do Spring.NET como container de injeção de dependências.
    /// </summary>
    public static class ObjectFactory
    {
        #region Fields

        /// <summary>
        /// Created on first read of DependencyContainerEngine and released only through Finalize;
        /// nothing here resets it to null.
        /// </summary>
        internal static DependencyContainerEngine _dependencyContainerEngine;

        #endregion

        #region Properties

        /// <summary>
        /// Lazy creation with no lock, so two threads on the first call can each build an engine
        /// and load the context twice, with the last assignment kept.
        /// </summary>
        internal static DependencyContainerEngine DependencyContainerEngine
        {
            get
            {
                if (_dependencyContainerEngine == null)
                {
                    // The field is set before ConfigFactory.Initialize runs, so a nested read of
                    // this property during initialization sees the new engine instead of
                    // recursing.
                    _dependencyContainerEngine = new DependencyContainerEngine();
                    new ConfigFactory().Initialize();
                }

                return _dependencyContainerEngine;
            }
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Libera as singletons do container
        /// </summary>
        public static void Finalize()
        {
            // This getter never returns null, so the check always passes, and calling Finalize
            // before any other access builds a container only to dispose it.
            if (DependencyContainerEngine != null)
                DependencyContainerEngine.Dispose();
        }

        /// <summary>
        /// Retorna uma mensagem contida no arquivo de spring do determinado nome, se nao existir retorna string vazia.
        /// </summary>
        /// <param name="name">Nome da mensagem</param> 
        public static string GetMessage(string name)
        {
            // Never throws for an unknown name: the engine maps any failure to an empty string.
            return DependencyContainerEngine.GetMessage(name);
        }

        /// <summary>
        /// Resolve a dependência de um objeto mapeado com atributo ObjectMap apenas passando o tipo.
        /// </summary>
        /// <typeparam name="T">Type da classe que será instanciado o objeto </typeparam>
        /// <returns>Objeto resolvido da classe T</returns>       
        public static T GetObject<T>()
        {
            // Delegates with isSingleton false; the flag is not forwarded past the overload that
            // takes it, so singleton or prototype behaviour comes from the container definition.
            return GetObject<T>(false);
        }

        /// <summary>
        /// Resolve a dependência de um objeto mapeado com atributo ObjectMap apenas passando o tipo.
        /// </summary>
        /// <typeparam name="T">Type da classe que será instanciado o objeto </typeparam>
        /// <returns>Objeto resolvido da classe T</returns>  
        public static T GetObject<T>(object[] ctorArgs)
        {
            return GetObject<T>(false, ctorArgs);
        }

        /// <summary>
        /// Resolve a dependência de um objeto mapeado com atributo ObjectMap apenas passando o tipo.
        /// </summary>
        /// <param name="isSingleton">Caso true, retorna um objeto singleton</param>
        /// <typeparam name="T">Type da classe que será instanciado o objeto </typeparam>
        /// <returns>Objeto resolvido da classe T</returns>       
        public static T GetObject<T>(bool isSingleton)
        {
            return GetObject<T>(isSingleton, null);
        }

        /// <summary>
        /// Resolve a dependência de um objeto mapeado com atributo ObjectMap apenas passando o tipo.
        /// </summary>
        /// <param name="isSingleton">Caso true, retorna um objeto singleton</param>
        /// <typeparam name="T">Type da classe que será instanciado o objeto </typeparam>
        /// <returns>Objeto resolvido da classe T</returns>  
        public static T GetObject<T>(bool isSingleton, object[] ctorArgs)
        {
            // Name resolution order: ObjectMap name if the attribute is present, otherwise the
            // plain type name, for example "OrderService" for a class OrderService with no
            // attribute.
            var retorno = default(T);

            Type type = typeof(T);
            var attribute = AttributeHelper.GetAttribute<ObjectMapAttribute>(type);

            // Constructor arguments are passed only when the array has at least one element; null
            // and empty arrays both take the no-argument path.
            if (attribute != null)
                if (ctorArgs != null && ctorArgs.Length > 0)
                    retorno = GetObject<T>(attribute.Name, ctorArgs);
                else
                    retorno = GetObject<T>(attribute.Name);
            else
                retorno = GetObject<T>(type.Name);

            return retorno;
        }

        /// <summary>
        /// Resolve a dependência de um objeto passando o seu identificador.
        /// </summary>        
        public static object GetObject(string objectID)
        {
            // Returns null for an identifier that is not registered, rather than the container's
            // own not-found error.
            return DependencyContainerEngine.GetObject(objectID);
        }

        /// <summary>
        /// Resolve a dependência de um objeto passando o seu identificador.
        /// </summary>
        /// <typeparam name="T">Tipo de retorno da classe</typeparam>
        /// <param name="objectID">Identificador a ser utilizado no objeto em questão</param>
        /// <returns>Objeto gerenciado pelo container com o tipo T</returns>
        public static T GetObject<T>(string objectID)
        {
            // For an unregistered identifier the engine returns null, so the cast throws for value
            // types and gives null for reference types.
            return (T)DependencyContainerEngine.GetObject(objectID);
        }

        /// <summary>
        /// Resolve a dependência de um objeto passando o seu identificador.
        /// </summary>
        /// <typeparam name="T">Tipo de retorno da classe</typeparam>
        /// <param name="objectID">Identificador a ser utilizado no objeto em questão</param>
        /// <returns>Objeto gerenciado pelo container com o tipo T</returns>
        public static T GetObject<T>(string objectID, object[] ctorArgs)
        {
            return (T)DependencyContainerEngine.GetObject(objectID, ctorArgs);
        }

        /// <summary>
        /// Retorna a lista dos nomes registrados no arquivo de configuração Spring.NET
        /// </summary>
        /// <returns>Lista de nomes</returns>
        public static IList<string> GetObjectDefinitionNames()
        {
            return DependencyContainerEngine.GetObjectDefinitionNames();
        }

        /// <summary>
        /// Retorna o objeto real de um objeto proxy.
        /// </summary>
        /// <typeparam name="T">Tipo do objeto de retorno</typeparam>        
        public static T GetTarget<T>(object proxy)
        {
            return (T)GetTarget(proxy);
        }

        /// <summary>
        /// Retorna o objeto real de um objeto proxy.
        /// </summary>
        public static object GetTarget(object proxy)
        {
            // Unwraps through IAdvised first; a nested AdvisedProxy target is unwrapped again
            // recursively until a plain object remains.
            object result = null;

            if (proxy is IAdvised && ((IAdvised)proxy).TargetSource != null)
                result = ((IAdvised)proxy).TargetSource.GetTarget();
            else
                result = proxy;

            // Recursion stops only when the result is not an AdvisedProxy, so a proxy whose target
            // source is null ends up returned as is.
            if (result != null && result is AdvisedProxy)
                result = GetTarget(result);

            return result;
        }

        /// <summary>
        /// Retorna o proxy e depois o objeto real via ObjectID de um objeto proxy.
        /// </summary>
        /// <typeparam name="T">Tipo do objeto de retorno</typeparam>        
        public static T GetTarget<T>(string objectID)
        {
            var objeto = GetObject(objectID);
            object retorno = null;

            // An unknown identifier yields null without attempting any unwrap.
            if (objeto != null)
                retorno = GetTarget<T>(objeto);

            return (T)retorno;
        }

        /// <summary>
        /// Retorna o proxy e depois o objeto real de um objeto proxy.
        /// </summary>
        /// <typeparam name="T">Tipo do objeto de retorno</typeparam>        
        public static T GetTarget<T>()
        {
            object objeto = GetObject<T>();
            object retorno = null;

            if (objeto != null)
                retorno = GetTarget<T>(objeto);

            return (T)retorno;
        }

        /// <summary>
        /// Retorna o Type de uma classe anotada com [ObjectMap("NomeDoSpring")]
        /// </summary>
        public static Type GetType<T>()
        {
            return GetType(typeof(T));
        }

        /// <summary>
        /// Retorna o Type de uma classe anotada com [ObjectMap("NomeDoSpring")]
        /// </summary>
        public static Type GetType(Type type)
        {
            // Reads the attribute directly without the ObjectMap fallback to the type name, so an
            // unannotated type returns null.
            var attributes = (ObjectMapAttribute[])Attribute.GetCustomAttributes(type, typeof(ObjectMapAttribute));
            // Only the first attribute is used; FirstOrDefault gives null when the type carries no
            // ObjectMap attribute.
            return attributes.Select(attribute => DependencyContainerEngine.GetType(attribute.Name)).FirstOrDefault();
        }

        /// <summary>
        /// Inicializa o container de injeção de dependências 
        /// </summary>
        public static void Initialize()
        {
            /* 
             * Não precisa ter o corpo dele, para que possamos garantir que todo o código estático seja executado.
             * No caso chamaremos a propriedade DependencyContainerEngine, que por si só, já carrega as configurações do Spring.
             */

            var engine = DependencyContainerEngine;
        }

        /// <summary>
        /// False when the application context failed to load as well as when the identifier is
        /// absent.
        /// </summary>
        public static bool ObjectExists(string objectID)
        {
            return DependencyContainerEngine.ObjectExists(objectID);
        }

        /// <summary>
        /// Autowires properties by type on an object the container did not create; no dependency
        /// check is performed.
        /// </summary>
        public static void ResolveDependencies(object target)
        {
            DependencyContainerEngine.ResolveDependencies(target);
        }

        public static void ResolveDependencies(IList targetList)
        {
            // Each element is wired separately; a null list throws before any element is
            // processed.
            foreach (var target in targetList)
                ResolveDependencies(target);
        }

        #endregion Métodos Públicos
    }

    #endregion ObjectFactory

    #region DependencyContainerEngine

    /// <summary>
    /// DependencyContainerEngine
    /// </summary>
    /// <remarks>
    /// Classe responsável em resolver a injeção de dependências entre as camadas,
    /// o framework que faz esta tarefa é o Spring.NET.
    /// </remarks>                             
    internal class DependencyContainerEngine : IDisposable
    {
        #region Fields

        /// <summary>
        /// Shared context from ContextRegistry, built from the application configuration.
        /// </summary>
        private global::Spring.Context.IApplicationContext _applicationContext;
        /// <summary>
        /// Wraps the application context as its parent so objects outside the container can be
        /// configured and autowired.
        /// </summary>
        internal DefaultListableObjectFactory _dlObjectFactory;

        #endregion Fields

        #region Construtoras

        /// <summary>
        /// Construtora default, que carrega o arquivo de configuração do Spring de acordo com o config.
        /// </summary>        
        public DependencyContainerEngine()
        {
            LoadConfigurationFile();
        }

        #endregion Construtoras
        #region Métodos Públicos

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // The object factory is disposed before its parent context.
            if (_dlObjectFactory != null)
                _dlObjectFactory.Dispose();

            if (_applicationContext != null)
                _applicationContext.Dispose();
        }

        /// <summary>
        /// Injeta dependencias em um objeto já inicializado via seu nome
        /// </summary>
        public object ConfigureObject(object target, string name)
        {
            return _dlObjectFactory.ConfigureObject(target, name);
        }

        /// <summary>
        /// Retorna uma mensagem contida no arquivo de spring do determinado nome, se não existir retorna string vazia.
        /// </summary>
        /// <param name="name">Nome da mensagem</param> 
        public string GetMessage(string name)
        {
            try
            {
                // Any lookup failure, including a missing message, becomes an empty string.
                return _applicationContext.GetMessage(name);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// GetObject
        /// </summary>
        /// <remarks>
        /// Resolve a dependência de um objeto passando o seu identificador.
        /// </remarks>
        /// <param name="objectID">Identificador a ser utilizado no objeto em questão</param>
        /// <returns>Objeto gerenciado pelo container</returns>
        public object GetObject(string objectID)
        {
            // Checks existence first so unknown identifiers give null instead of throwing.
            return ObjectExists(objectID) ? _applicationContext.GetObject(objectID) : null;
        }

        /// <summary>
        /// GetObject
        /// </summary>
        /// <remarks>
        /// Resolve a dependência de um objeto passando o seu identificador.
        /// </remarks>
        /// <param name="objectID">Identificador a ser utilizado no objeto em questão</param>
        /// <returns>Objeto gerenciado pelo container</returns>
        public object GetObject(string objectID, object[] ctorArgs)
        {
            return ObjectExists(objectID) ? _applicationContext.GetObject(objectID, ctorArgs) : null;
        }

        /// <summary>
        /// Retorna a lista dos nomes registrados no arquivo de configuração Spring.NET
        /// </summary>
        /// <returns>Lista de nomes</returns>
        public IList<string> GetObjectDefinitionNames()
        {
            return _applicationContext.GetObjectDefinitionNames();
        }

        /// <summary>
        /// Retorna o Type de um objeto registrado no config do spring.
        /// </summary>
        /// <param name="objectID">Nome do objeto registrado no spring</param>        
        public Type GetType(string objectID)
        {
            return _applicationContext.GetType(objectID);
        }

        /// <summary>
        /// LoadConfigurationFile
        /// </summary>
        /// <remarks>
        /// Carrega o arquivo de configuração Spring.NET
        /// </remarks>
        private void LoadConfigurationFile()
        {
            try
            {
                // ContextRegistry reads the Spring configuration section; a configuration error
                // propagates out of the engine constructor.
                _applicationContext = ContextRegistry.GetContext();
                _dlObjectFactory = new DefaultListableObjectFactory(_applicationContext);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public bool ObjectExists(string objectID)
        {
            // Guards against a context that was never assigned.
            return _applicationContext != null && _applicationContext.ContainsObject(objectID);
        }

        /// <summary>
        /// Injeta dependencias em um objeto não registrado no container do sprint, ex: lista.
        /// </summary>
        public void ResolveDependencies(object target)
        {
            // ByType autowiring fails when more than one registered object matches a property
            // type.
            _dlObjectFactory.AutowireObjectProperties(target, global::Spring.Objects.Factory.Config.AutoWiringMode.ByType, false);
        }

        #endregion Métodos Públicos
    }

    #endregion DependencyContainerEngine
}
