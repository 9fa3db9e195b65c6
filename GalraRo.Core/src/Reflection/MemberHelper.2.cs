namespace GalraRo.Core.Reflection
{
	using System;
	using System.Collections;
	using System.Linq;
	using System.Reflection;
	using System.Text;
	using GalraRo.Core.Extensions;

	/// <summary>
	/// Resolves dot-separated paths over fields and properties, public or not.
	/// </summary>
	public static class MemberHelper
	{
		public static bool Exists(object instance, string memberName)
		{
			Member member = GetMember(instance, memberName);
			return member != null;
		}

		/// <summary>
		/// Busca um membro pelo seu caminho na instancia
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="sufix"></param>
		/// <returns></returns>
		/// <remarks>
		/// Para buscar uma propriedade dentro da outra, ira se ultilizar o . na montagem, exemplo: instance.Name.
		/// Isso quer dizer que dentro de instance existe uma propriedade chamada Name.
		/// E que voce quer esta propriedade "Name".
		/// Caso esta "Name" tenha alguma instancia dentro dela voce pode buscar pelo path.
		/// exemplo: instance.Name.FirstName.
		/// Isso quer dizer que voce quer a propriedade "FirstName" dentro de "Name", que tambem existe dentro de "instance".
		/// </remarks>
		public static Member GetMember(this object instance, string sufix)
		{
			Member member = null;

			if (string.IsNullOrEmpty(sufix))
				return member;

			// "Address.Street.Name" splits into "Address" and the rest "Street.Name", which is
			// looked up again on the Address value.
			string[] propriedadeArray = sufix.Split('.');
			if (propriedadeArray.Length == 0)
				return member;

			string property = propriedadeArray[0];
			string separator = string.Empty;
			StringBuilder propertyMembers = new StringBuilder();
			for (int i = 0; i < propriedadeArray.Length; i++)
				if (i != 0)
				{
					propertyMembers.Append(separator + propriedadeArray[i]);
					if (separator.Length == 0)
						separator = ".";
				}

			// For a list only the first element is inspected, so the path describes the item type;
			// an empty list is inspected as the list itself.
			var collection = instance as IList;
			if (collection != null && collection.Count > 0)
				instance = collection[0];

			// A null instance throws NullReferenceException here.
			Type type = instance.GetType();
			MemberInfo memberInfo = null;
			try
			{
				memberInfo = GetMemberFromType(type, property);
			}
			catch
			{
				// Pegar também membros da classes base caso esta não pegar pela relfexion
				try
				{
					if (type.BaseType != null)
						memberInfo = type.BaseType.GetMember(property).FirstOrDefault();
				}
				catch
				{
					memberInfo = null;
				}
			}

			if (memberInfo != null)
			{
				// GetValue resolves to this class's own (object, string) extension, which walks
				// the name as a path on the MemberInfo object itself rather than reading the
				// member from instance.
				object value = memberInfo.GetValue(instance);
				// A null value in the middle of a path stops the walk and returns null.
				if (propertyMembers.Length > 0)
					member = value != null ? GetMember(value, propertyMembers.ToString()) : null;
				else
					member = new Member
					{
						Info = memberInfo,
						Source = instance,
						Value = value
					};
			}

			return member;
		}

		public static MemberInfo GetMemberFromType(this Type type, string memberName)
		{
			// FlattenHierarchy does not bring in private members of base types, so those are found
			// by the recursive walk below.
			MemberInfo info = type.GetMember(memberName,
				BindingFlags.FlattenHierarchy | BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public |
				BindingFlags.NonPublic | BindingFlags.FlattenHierarchy).FirstOrDefault();

			if (info == null && type.BaseType != null)
				info = GetMemberFromType(type.BaseType, memberName);

			return info;
		}

		public static Type GetReturnedType(this MemberInfo member)
		{
			var prop = member as PropertyInfo;
			if (prop != null)
				return prop.PropertyType;

			var field = member as FieldInfo;

			return field != null ? field.FieldType : null;
		}

		public static Type GetReturnedType(this object instance, string memberName)
		{
			Member member = GetMember(instance, memberName);

			return member != null ? GetReturnedType(member.Info) : null;
		}

		public static object GetValue(this object instance, string sufix)
		{
			return GetValue(instance, sufix, null);
		}

		public static object GetValue(this object instance, string sufix, object defaultValue)
		{
			Member member = GetMember(instance, sufix);

			return member != null ? member.Value : defaultValue;
		}

		public static bool IsCollection(this MemberInfo member)
		{
			// Checks the member's own type.
			Type type = member.GetReturnedType();
			return type != null && (typeof(IList).IsAssignableFrom(type) ||
				typeof(ICollection).IsAssignableFrom(type) ||
				typeof(IEnumerable).IsAssignableFrom(type));
		}

		public static void SetValue(this object instance, string memberName, object value)
		{
			Member member = GetMember(instance, memberName);

			if (member == null)
				return;

			// The member is set on the object that holds it, which may be nested in the path.
			SetValue(member.Info, member.Source, value);
		}

		public static void SetValue(this MemberInfo member, object instance, object value)
		{
			if (member is PropertyInfo)
				((PropertyInfo)member).SetValue(instance, value, null);
			else
			{
				if (member is FieldInfo)
					((FieldInfo)member).SetValue(instance, value);
			}
		}
	}
}
