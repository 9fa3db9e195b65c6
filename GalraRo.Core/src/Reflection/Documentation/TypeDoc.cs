/*
 * Describes one reflected type with its summary from the owning AssemblyDoc's XML and, when
 * requested, a name-sorted list of MemberDoc entries. The constructor reads the type summary first
 * and then builds the members. Each member looks up its own summary in the same XML document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace GalraRo.Core.Reflection.Documentation
{
    public class TypeDoc
    {
        public TypeDoc(AssemblyDoc assemblyDoc, Type type, bool loadMembers, MemberTypes[] memberTypes)
        {
            AssemblyDoc = assemblyDoc;
            Type = type;
            MemberTypes = memberTypes;
            Name = Type.Name;

            LoadSummary();

            if (loadMembers)
                LoadMembers();
        }

        public AssemblyDoc AssemblyDoc { get; set; }
        public string Name { get; set; }
        public IList<MemberDoc> Members { get; set; } = new List<MemberDoc>();
        public string Summary { get; set; }
        public Type Type { get; set; }
        public MemberTypes[] MemberTypes { get; }

        public static TypeDoc Create(AssemblyDoc assemblyDoc, Type type, bool loadMembers, MemberTypes[] memberTypes)
            => new TypeDoc(assemblyDoc, type, loadMembers, memberTypes)
            {
                AssemblyDoc = assemblyDoc,
                Type = type
            };

        private void LoadMembers()
        {
            // GetMembers returns public members, including inherited ones, constructors and
            // property accessor methods; a null or empty MemberTypes keeps all of them.
            var members = Type.GetMembers().Where(m => MemberTypes is null ||
                                                       !MemberTypes.Any() ||
                                                       MemberTypes.Any(mt => mt == m.MemberType));

            // With no members, the list stays the empty one created by the property initializer.
            if (!members.Any())
                return;

            foreach (var member in members)
                Members.Add(new MemberDoc(AssemblyDoc, member));

            // Sorting happens once after all members are added and replaces the list with a new
            // one.
            Members = Members.OrderBy(m => m.Name)
                             .ToList();
        }

        private void LoadSummary()
        {
            var xml = AssemblyDoc?.Xml;

            if (xml is null || Type is null)
                return;

            // Type entries match exactly as "T:" plus the full name; nested types use '+' in
            // FullName but '.' in the XML, so they find no summary.
            var member = xml.Descendants("member").FirstOrDefault(d => d.Attribute("name").Value == "T:" + Type.FullName);

            // Summary stays null when the entry or its summary element is missing.
            Summary = member?.Descendants("summary").FirstOrDefault()?.Value;
        }
        public override string ToString()
        {
            return Name;
        }
    }
}
