/*
 * Describes one reflected member of a documented assembly: its name, the type it returns and the
 * summary text from the assembly's XML documentation. The constructor runs LoadMemberData before
 * LoadSummary. The summary lookup chooses between method and property ids based on MemberType,
 * which only LoadMemberData sets.
 */
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using GalraRo.Core.Reflection;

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

            var type = MemberHelper.GetReturnedType(Member);
            // When no returned type is found, the type fields and MemberType keep their defaults,
            // so LoadSummary then searches with the property prefix "P:".
            if (type == null) return;

            MemberType = Member.MemberType;
            DisplayTypeName = type.GetName();
            // For generic types the first generic argument is used; for example, a List<Order>
            // property gets TypeName and FullTypeName of Order, while DisplayTypeName is taken
            // from the list type itself.
            TypeName = type.IsGenericType ? type.GetGenericArguments()[0].GetName() : type.GetName();
            FullTypeName = type.IsGenericType ? type.GetGenericArguments()[0].FullName : type.FullName;
            // True when the type's full name contains the assembly name; a null FullName gives
            // false.
            HasDependency = FullTypeName?.Contains(AssemblyDoc.AssemblyName) ?? false;
        }

        private void LoadSummary()
        {
            var xml = AssemblyDoc?.Xml;
            if (xml == null || Member == null) return;

            // Method ids in the XML carry a parameter list, such as "M:Ns.Cls.Run(System.Int32)",
            // so methods match with Contains while other members need the exact "P:" id.
            var element = xml.Descendants("member").FirstOrDefault(d => MemberType == MemberTypes.Method
                         ? d.Attribute("name").Value.Contains($"M:{Member.DeclaringType.FullName}.{Member.Name}")
                         : d.Attribute("name").Value == $"P:{Member.DeclaringType.FullName}.{Member.Name}");

            Summary = element?.Descendants("summary").FirstOrDefault()?.Value;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
