using GalraRo.Comum;
using System;
using System.Collections.Concurrent;

namespace GalraRo.Integracao.Fenix
{
    public static class FenixFactory
    {
        /// <summary>
        /// Holds at most one cached object per class name, shared by all callers for the life of
        /// the process.
        /// </summary>
        private static ConcurrentDictionary<string, dynamic> _cachedInstances = new ConcurrentDictionary<string, dynamic>();
        private static fenix.ConstrutorFenix _contrutorFenix;
        /// <summary>
        /// Created lazily without locking, so two threads may each build one; the last one assigned
        /// is kept.
        /// </summary>
        public static fenix.ConstrutorFenix Construtor => _contrutorFenix ?? (_contrutorFenix = new fenix.ConstrutorFenix
        {
            cStringConexao = FenixConfig.ConnectionString
        });

        /// <summary>
        /// Obtém de forma persistente (ou não) um objeto do tipo indicado.
        /// </summary>
        /// <param name="classe">Classe a ser obtida.</param>
        /// <param name="cache">Indica se será obtida de forma persistente ou não; por padrão, o valor é false.</param>
        /// <returns>O objeto em si.</returns>
        public static dynamic GetOrCreateInstance(string classe, bool cache = false)
        {
            // When caching is off, the cache is neither read nor written.
            dynamic instance = cache ? GetInstanceFromCache(classe) : null;
            if (instance != null)
                return instance;

            // Mono has no COM activation (GetTypeFromProgID throws there): no ProgID, so Cstr below
            // makes the object.
            var fenixType = Type.GetType("Mono.Runtime") == null ? Type.GetTypeFromProgID(string.Format("fenix.{0}", classe)) : null;
            if (fenixType != null)
            {
                instance = Activator.CreateInstance(fenixType);
                // Added before the connection string and log folder are set, so another thread
                // could take it from the cache before it is configured.
                if (cache)
                    AddInstanceToCache(classe, instance);

                instance.DefinirStringConexao(FenixConfig.ConnectionString);
                if (!string.IsNullOrEmpty(FenixConfig.PastaLog))
                    instance.DefinirPastaLog(FenixConfig.PastaLog);
            }
            else
            {
                // With no ProgID registered, Cstr replaces this placeholder through the ref
                // argument.
                instance = new object();
                Construtor.Cstr(ref instance, classe);
            }

            return instance;
        }

        /// <summary>
        /// Adiciona a instância em cache para ser recuperada posteriormente.
        /// </summary>
        /// <param name="className">Nome do classe a ser armazenado.</param>
        /// <param name="instance">Instância a ser armazenada.</param>
        private static void AddInstanceToCache(string className, object instance)
        {
            // The first instance stored for a name wins; later ones are not cached.
            if (_cachedInstances.ContainsKey(className))
                return;

            _cachedInstances[className] = instance;
        }

        /// <summary>
        /// Recupera instância de objeto armazenado em cache.
        /// </summary>
        /// <param name="className">Nome do classe a ser recuperado.</param>
        /// <returns>A instância do objeto armazenado em cache.</returns>
        private static dynamic GetInstanceFromCache(string className)
        {
            if (!_cachedInstances.ContainsKey(className))
                return null;

            return _cachedInstances[className];
        }
    }
}
