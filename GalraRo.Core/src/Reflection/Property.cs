/*
 * Describes a property by its PropertyInfo, the source object and its value. Name and Type fall
 * back to the PropertyInfo when they are not set.
 */
namespace GalraRo.Core.Reflection
{
	using System;
	using System.Collections.Generic;
	using System.Reflection;

	public class Property
	{
		private string _name;
		private Type _type;

		/// <summary>
		/// Retorna o nome de uma propriedade
		/// </summary>
		public string Name
		{
			get
			{
				// A name set explicitly wins; an empty name counts as unset. Otherwise the
				// PropertyInfo name is cached on first read.
				if (!string.IsNullOrEmpty(_name))
					return _name;

				if (PropertyInfo != null)
					_name = PropertyInfo.Name;

				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public Dictionary<string, Property> PropertyGraph
		{
			get;
			set;
		}

		public PropertyInfo PropertyInfo
		{
			get;
			set;
		}

		public object Source
		{
			get;
			set;
		}

		/// <summary>
		/// Retorna o tipo da propriedade
		/// </summary>
		public Type Type
		{
			get
			{
				// Once set or cached, the type stays fixed even if PropertyInfo is replaced later.
				if (_type != null)
					return _type;

				if (PropertyInfo != null)
					_type = PropertyInfo.PropertyType;

				return _type;
			}
			set
			{
				_type = value;
			}
		}

		public object Value
		{
			get;
			set;
		}
	}
}
