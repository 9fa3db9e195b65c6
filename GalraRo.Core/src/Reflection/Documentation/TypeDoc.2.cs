using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GalraRo.Core.Reflection.Documentation
{
    /// <summary>
    /// Describes one type of a documented assembly, with its summary from the XML documentation
    /// and, on request, a MemberDoc for each public member. The constructor reads the summary
    /// first. Then, if loadMembers is set, it builds the member list, filtered by the given
    /// MemberTypes and sorted by name.
    /// </summary>
    public class TypeDoc
    {
        public TypeDoc(AssemblyDoc assemblyDoc, Type type, bool loadMembers, params MemberTypes[] memberTypes)
        {
            AssemblyDoc = assemblyDoc;
            Type = type;
            // Calling without member kinds passes an empty array, and both empty and null mean
            // that no filter is applied.
            MemberTypes = memberTypes;

            Name = Type.Name;
            
            LoadSummary();
            if (loadMembers) LoadMembers();
        }

        public AssemblyDoc AssemblyDoc { get; set; }

        public string Name { get; set; }

        public IList<MemberDoc> Members { get; set; } = new List<MemberDoc>();

        public string Summary { get; set; }

        public Type Type { get; set; }

        public MemberTypes[] MemberTypes { get; }

        public static TypeDoc Create(AssemblyDoc assemblyDoc, Type type, bool loadMembers, params MemberTypes[] memberTypes)
        {
            return new TypeDoc(assemblyDoc, type, loadMembers, memberTypes)
            {
                AssemblyDoc = assemblyDoc,
                Type = type
            };
        }

        private void LoadMembers()
        {
            // GetMembers without binding flags returns public members only; a member is kept when
            // no kinds were given or its MemberType is one of them, so passing Property and Method
            // skips fields, events and constructors.
            var members = Type.GetMembers()
                              .Where(m => MemberTypes == null || !MemberTypes.Any() || MemberTypes.Any(mt => mt == m.MemberType));

            if (!members.Any()) return;

            foreach (var member in members) Members.Add(new MemberDoc(AssemblyDoc, member));

            // Replaces the list with a sorted copy, so Members refers to a new List after loading.
            Members = Members.OrderBy(m => m.Name).ToList();
        }

        private void LoadSummary()
        {
            var xml = AssemblyDoc?.Xml;
            if (xml == null || Type == null) return;
            
            // The type id must match exactly: "T:" followed by the type's full name.
            var element = xml.Descendants("member").FirstOrDefault(d => d.Attribute("name").Value == $"T:{Type.FullName}");
            
            Summary = element?.Descendants("summary").FirstOrDefault()?.Value;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
