/*
 * Supplies known types for data-contract serialization, built from the assemblies named in the
 * comma-separated KnownTypeAssemblies app setting. Every exported non-generic type marked with
 * DataContractAttribute in those loaded assemblies is added together with a List of that type, and
 * the set is cached in a static field.
 */
namespace GalraRo.Core.Services
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;

    public class KnownTypeProvider
    {
        private static HashSet<Type> _knownTypes;

        public static IEnumerable<Type> GetKnownTypes(ICustomAttributeProvider provider)
        {
            // An empty set counts as not built, so with a missing setting or no matches the scan
            // reruns on every call; provider is not used.
            if (_knownTypes == null || _knownTypes.Count == 0)
                SetKnownTypes();

            return _knownTypes;
        }

        private static void SetKnownTypes()
        {
            _knownTypes = new HashSet<Type>();

            //Verificar no AppSettingsValues se o valor KnownTypeAssemblies existe
            string assemblyNamesValue = ConfigurationManager.AppSettings["KnownTypeAssemblies"];
            if (String.IsNullOrEmpty(assemblyNamesValue))
                return;

            //Prosseguir com a lógica usando o valor de AppSettingsValues
            string[] assemblyNames = assemblyNamesValue.Split(',');
            // Only assemblies already loaded into the current AppDomain are searched.
            Assembly[] assemblies =  AppDomain.CurrentDomain.GetAssemblies()
                                             .Where(p => assemblyNames.Contains(p.GetName().Name)).ToArray();

            //Obtém os tipos que são marcados com o DataContractAttribute e que não são tipos genéricos
            var source = assemblies.SelectMany(p => p.GetExportedTypes());
            var types =  from type in source
                         where type.GetCustomAttributes(typeof(DataContractAttribute), true).Length > 0
                         where !type.IsGenericType
                         select type;

            Type[] typesArray = types.ToArray();
            foreach (var type in typesArray) _knownTypes.Add(type);

            //Repete o mesmo procedimento anterior, agora para listas genéricas dos tipos coletados
            Type listType = typeof(List<>);
            Type[] listTypes = typesArray.Select(p => listType.MakeGenericType(p))
                                .ToArray();
            foreach (var type in listTypes) _knownTypes.Add(type);
        }
    }
}
