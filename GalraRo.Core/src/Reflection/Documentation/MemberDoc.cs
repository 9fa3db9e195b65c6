/*
 * Describes one reflected member with its name, its type names and the summary text from the
 * assembly's XML documentation. The constructor loads the type data first because LoadSummary
 * chooses its XML lookup rule from MemberType, and only LoadMemberData sets that value.
 * AssemblyDoc later overwrites HasDependency with a name-based check across all documented types.
 */
using GalraRo.Core.Reflection;
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace GalraRo.Core.Reflection.Documentation
{
    public class MemberDoc
    {
        public MemberDoc(AssemblyDoc assemblyDoc, MemberInfo member)
        {
            AssemblyDoc = assemblyDoc;
            Member = member;

            LoadMemberData();
            LoadSummary();
        }

        public AssemblyDoc AssemblyDoc { get; set; }
        public string DisplayTypeName { get; set; }
        public string FullTypeName { get; set; }
        public bool HasDependency { get; set; }
        public MemberInfo Member { get; set; }
        public string Name { get; set; }
        public string Summary { get; set; }
        public string TypeName { get; set; }
        public MemberTypes MemberType { get; set; }

        private void LoadMemberData()
        {
            Name = Member.Name;

            // When MemberHelper reports no returned type, only Name is set and MemberType keeps
            // its default value.
            var returnedType = MemberHelper.GetReturnedType(Member);

            if (returnedType == null)
                return;

            MemberType = Member.MemberType;
            DisplayTypeName = returnedType.GetName();
            // For a generic type the first type argument is used, so a List<Order> property gets
            // the TypeName of Order, while DisplayTypeName comes from the generic type itself.
            TypeName = returnedType.IsGenericType ? returnedType.GetGenericArguments()[0].GetName() : returnedType.GetName();
            FullTypeName = returnedType.IsGenericType ? returnedType.GetGenericArguments()[0].FullName : returnedType.FullName;
            // The flag is true when the assembly name occurs in the full type name; FullName is
            // null for generic parameters, which yields false.
            HasDependency = FullTypeName?.Contains(AssemblyDoc.AssemblyName)??false;
        }

        private void LoadSummary()
        {
            var xml = AssemblyDoc?.Xml;

            if (xml is null || Member is null)
                return;

            // Methods match by substring, so every overload, and any longer name with the same
            // prefix, matches and the first entry in document order wins; other members must equal
            // the "P:" entry exactly, so fields and events find no summary.
            var member = xml.Descendants("member").FirstOrDefault(d => MemberType == System.Reflection.MemberTypes.Method ? d.Attribute("name").Value.Contains("M:" + Member.DeclaringType.FullName + "." + Member.Name) :
                                                                                                                            d.Attribute("name").Value == "P:" + Member.DeclaringType.FullName + "." + Member.Name);
            // Summary stays null when no entry or summary element exists, and it keeps the
            // whitespace from the XML text.
            Summary = member?.Descendants("summary").FirstOrDefault()?.Value;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
