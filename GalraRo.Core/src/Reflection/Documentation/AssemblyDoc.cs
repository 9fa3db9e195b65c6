/*
 * Builds documentation records for the types of one or more assemblies by pairing reflection data
 * with the XML documentation file stored next to each assembly. The instance Generate loads the
 * assembly and its XML, filters its types and wraps them as TypeDoc objects. Those build MemberDoc
 * objects, which read their summaries from the Xml property held here. The static Generate runs
 * this for each assembly name, merges the results and then marks members whose type name matches
 * another documented type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace GalraRo.Core.Reflection.Documentation
{
    public class AssemblyDoc
    {
        public AssemblyDoc(string assemblyName, Type[] subClassOfTypes, MemberTypes[] memberTypes)
        {
            AssemblyName = assemblyName;
            SubClassOfTypes = subClassOfTypes;
            MemberTypes = memberTypes;
        }

        public Assembly Assembly { get; set; }
        public string AssemblyName { get; set; }
        public IList<Type> SubClassOfTypes { get; }
        public MemberTypes[] MemberTypes { get; }
        public XDocument Xml { get; set; }

        public IList<TypeDoc> Generate(bool loadMembers=true)
        {
            Assembly = Assembly.Load(AssemblyName);
            // LoadXml must run after Assembly is set, because the path comes from
            // Assembly.CodeBase; when no XML file exists, the result is null rather than an empty
            // list.
            LoadXml();

            if (Xml is null)
                return null;

            // A null or empty SubClassOfTypes keeps every type; otherwise a type is kept when it
            // derives from any listed type, and the listed base type itself is excluded.
            var types = Assembly.GetTypes().Where(t => SubClassOfTypes is null ||
                                                          !SubClassOfTypes.Any() ||
                                                          SubClassOfTypes.Any(t.IsSubclassOf));

            var typeArray = types as Type[] ?? types.ToArray();

            // No matching types gives null; otherwise enums and names containing '<' or '>' are
            // dropped, and the rest are wrapped and sorted by name.
            return !typeArray.Any()
                ? null
                : typeArray.Where(t => t.IsEnum == false && !t.Name.Contains("<") && !t.Name.Contains(">"))
                      .Select(type => TypeDoc.Create(this, type, loadMembers, MemberTypes))
                      .Where(typeDoc => typeDoc != null)
                      .OrderBy(t => t.Name)
                      .ToList();
        }

        public static IList<TypeDoc> Generate(IList<string> assemblyNames, Type[] subClassOfTypes, MemberTypes[] memberTypes = null)
        {
            // Null or empty input gives null, and an assembly without an XML file adds nothing
            // because its Generate returns null.
            if (assemblyNames is null || !assemblyNames.Any())
                return null;

            var types = new List<TypeDoc>();

            foreach (var assemblyName in assemblyNames)
            {
                var assemblyDoc = new AssemblyDoc(assemblyName, subClassOfTypes, memberTypes);
                var types2 = assemblyDoc.Generate();
                if (types2 != null && types2.Any())
                    types.AddRange(types2);
            }

            // Dependencies are resolved only after merging, so a member can point to a type from
            // another assembly in the list; this overwrites the HasDependency value each MemberDoc
            // computed earlier from its full type name.
            ResolveDependencies(types);

            return types.Where(t => !t.Type.Name.Contains("<") && !t.Type.Name.Contains(">"))
                        .OrderBy(t => t.Name)
                        .ToList();
        }

        private void LoadXml()
        {
            var xmlName = System.IO.Path.GetFileNameWithoutExtension(Assembly.CodeBase) + ".xml";
            var docPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.CodeBase.Replace("file:///", string.Empty)), xmlName);

            if (!System.IO.File.Exists(docPath))
                return;

            Xml = XDocument.Load(docPath);
        }

        private static void ResolveDependencies(List<TypeDoc> types)
        {
            if (types is null || !types.Any())
                return;

            foreach (var type in types)
                foreach (var member in type.Members)
                    member.HasDependency = types.Any(t => t.Name == member.TypeName);
        }
    }
}
