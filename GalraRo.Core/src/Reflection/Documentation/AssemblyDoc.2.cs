/*
 * Builds sorted TypeDoc lists from an assembly's types, but only when the assembly's XML
 * documentation file is found next to it. The instance Generate loads the assembly by name, then
 * loads the XML from the assembly's location, filters types by SubClassOfTypes, and hands each
 * remaining type to TypeDoc.Create. The static Generate runs this for each assembly name and
 * merges the results. It then marks the members whose type is among the collected types.
 */
namespace GalraRo.Core.Reflection.Documentation
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;

    public class AssemblyDoc
    {
        public AssemblyDoc(string assemblyName, Type[] subClassOfTypes, MemberTypes[] memberTypes)
        {
            AssemblyName = assemblyName;
            SubClassOfTypes = subClassOfTypes;
            MemberTypes = memberTypes;
        }

        #region [ PROPERTIES ]

        public Assembly Assembly
        {
            get;
            set;
        }

        public string AssemblyName
        {
            get;
            set;
        }

        public IList<Type> SubClassOfTypes
        {
            get;
            private set;
        }

        /// <summary>
        /// Tipos dos membros que serão inspecionados
        /// </summary>
        public MemberTypes[] MemberTypes
        {
            get;
            private set;
        }

        public XDocument Xml
        {
            get;
            set;
        }

        #endregion [ PROPERTIES ]

        #region [ METHODS ]

        /// <summary>
        /// Returns null when no XML file exists or when no type passes the subclass filter. If
        /// types pass that filter but none survives the later steps, it returns an empty list
        /// instead. A null or empty SubClassOfTypes keeps every type.
        /// </summary>
        public IList<TypeDoc> Generate(bool loadMembers = true)
        {
            Assembly = Assembly.Load(AssemblyName);

            // This must run after Assembly is set, because LoadXml builds its path from
            // Assembly.CodeBase.
            LoadXml();

            if (Xml == null)
                return null;

            var types = Assembly.GetTypes()
                .Where(t => SubClassOfTypes == null || !SubClassOfTypes.Any() || SubClassOfTypes.Any(t.IsSubclassOf));

            return types.Any() ? types.Where(t => !t.IsEnum && !t.Name.Contains("<") && !t.Name.Contains(">"))
                .Select(type => TypeDoc.Create(this, type, loadMembers, MemberTypes))
                .Where(typeDoc => typeDoc != null).OrderBy(t => t.Name).ToList() : null;
        }

        /// <summary>
        /// Returns null for a null or empty name list, otherwise a list that may be empty.
        /// Assemblies without an XML file contribute nothing.
        /// </summary>
        public static IList<TypeDoc> Generate(IList<string> assemblyNames, Type[] subClassOfTypes,
            MemberTypes[] memberTypes = null)
        {
            IList<TypeDoc> result;

            if (assemblyNames == null || !assemblyNames.Any())
                result = null;
            else
            {
                var types = new List<TypeDoc>();

                foreach (string assemblyName in assemblyNames)
                {
                    var assemblyDoc = new AssemblyDoc(assemblyName, subClassOfTypes, memberTypes);

                    IList<TypeDoc> assemblyTypes = assemblyDoc.Generate();

                    if (assemblyTypes != null && assemblyTypes.Any())
                        types.AddRange(assemblyTypes);
                }

                // Dependencies are resolved only after every assembly is merged, so a member can
                // refer to a type from another assembly in the list.
                ResolveDependencies(types);

                result = types.Where(t => !t.Type.Name.Contains("<") && !t.Type.Name.Contains(">")).OrderBy(t => t.Name)
                    .ToList();
            }

            return result;
        }

        private void LoadXml()
        {
            string xmlDocFile = $"{Path.GetFileNameWithoutExtension(Assembly.CodeBase)}.xml";
            string xmlDocPath = Path.Combine(Path.GetDirectoryName(Assembly.CodeBase.Replace("file:///", string.Empty)),
                xmlDocFile);

            // A missing file leaves Xml unchanged, which is null on a new instance, so Generate
            // returns null.
            if (!File.Exists(xmlDocPath))
                return;

            Xml = XDocument.Load(xmlDocPath);
        }

        private static void ResolveDependencies(List<TypeDoc> types)
        {
            if (types == null || !types.Any())
                return;

            // Matching is by name only: HasDependency is true when any collected TypeDoc's Name
            // equals the member's TypeName, including the member's own type.
            foreach (var typeDoc in types)
                foreach (var member in typeDoc.Members)
                    member.HasDependency = types.Any(t => t.Name == member.TypeName);
        }

        #endregion [ METHODS ]
    }
}
