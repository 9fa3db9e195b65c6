/*
 * Creates objects inside secondary application domains and calls methods on them, keeping one
 * domain per calling thread. GetOrCreate names each domain after the current managed thread id and
 * caches it in a shared dictionary that is only ever added to, so a thread reuses its domain for
 * the life of the process. ExecuteInNewAppDomain builds the target in that domain first, then
 * invokes the named method on it through MethodHelper.
 */
using GalraRo.Core.Reflection;
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;
using System.Security.Policy;
using System.Threading;

namespace GalraRo.Core
{
    public static class AppDomainHelper
    {
        private static readonly ConcurrentDictionary<string, AppDomain> _appDomains = new ConcurrentDictionary<string, AppDomain>();

        private static void Add(AppDomain appDomain) =>
            _appDomains.TryAdd(appDomain.FriendlyName, appDomain);

        public static T CreateInstanceinNewAppDomain<T>(string domainName, params object[] parameters)
        {
            var appDomain = GetOrCreate(Thread.CurrentThread.ManagedThreadId.ToString());
            var type = typeof(T);
            // The object comes back as a proxy for MarshalByRefObject types or as a serialized
            // copy otherwise. Public and non-public constructors that match parameters are
            // considered.
            return (T)appDomain.CreateInstanceAndUnwrap(type.Assembly.FullName, type.FullName, false, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.CreateInstance, null, parameters, CultureInfo.CurrentCulture, null);
        }

        public static object CreateInstanceinNewAppDomain(string domainName, Type targetType, params object[] parameters)
        {
            var appDomain = GetOrCreate(Thread.CurrentThread.ManagedThreadId.ToString());
            return appDomain.CreateInstanceAndUnwrap(targetType.Assembly.FullName, targetType.FullName, false, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.CreateInstance, null, parameters, CultureInfo.CurrentCulture, null);
        }

        public static T ExecuteInNewAppDomain<T>(string domainName, Type targetType, string method, params object[] parameters)
        {
            // No constructor arguments are passed, so the type needs a parameterless constructor;
            // parameters reach only the method call.
            var instance = CreateInstanceinNewAppDomain(domainName, targetType);
            return (T)MethodHelper.InvokeMethod(instance, method, parameters);
        }

        public static T ExecuteInNewAppDomain<T>(string domainName, object target, string method, params object[] parameters) =>
            ExecuteInNewAppDomain<T>(domainName, target.GetType(), method, parameters);

        private static AppDomain GetOrCreate(string name)
        {
            var exists = _appDomains.TryGetValue(name, out var appDomain);
            if (exists)
                return appDomain;

            // The new domain takes the current application base, configuration file and
            // application name, so it probes the same folders and reads the same config.
            var appDomainSetup = new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.SetupInformation.ApplicationBase,
                ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile,
                ApplicationName = AppDomain.CurrentDomain.SetupInformation.ApplicationName,
                LoaderOptimization = LoaderOptimization.MultiDomainHost,
                SandboxInterop = true
            };
            appDomain = AppDomain.CreateDomain(name, null, appDomainSetup);
            Add(appDomain);
            return appDomain;
        }
    }
}
