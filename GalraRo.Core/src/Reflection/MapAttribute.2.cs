/*
 * Declares mapping metadata for properties, fields and interfaces, plus a marker that excludes a
 * property or field. Several MapAttribute instances may be placed on one member.
 */
namespace GalraRo.Core.Reflection
{
	using System;
	using System.Reflection;

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Interface, AllowMultiple = true)]
	public sealed class MapAttribute : Attribute
	{
		public MapAttribute()
		{

		}

		public MapAttribute(string property)
		{
			PropertyName = property;
		}


		public object DefaultValue
		{
			get;
			set;
		}

		public string OriginTypeName
		{
			get;
			set;
		}

		public string PropertyName
		{
			get;
			set;
		}

		/// <summary>
		/// Returns null unless both TransformType and TransformMethod are set. Only instance
		/// methods, public or not, are searched, so the name of a static method yields null.
		/// </summary>
		public MethodInfo TransformAction
		{
			get
			{
				if (TransformType == null || TransformMethod == null)
					return null;

				return TransformType.GetMethod(TransformMethod, BindingFlags.Instance | BindingFlags.Public |
					BindingFlags.NonPublic);
			}
		}

		public string TransformMethod
		{
			get;
			set;
		}

		public Type TransformType
		{
			get;
			set;
		}

		public string Type
		{
			get;
			set;
		}
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public sealed class NoMapAttribute : Attribute
	{
		public NoMapAttribute()
		{
		}

		public NoMapAttribute(string noMapValue)
		{
			NoMapValue = noMapValue;
		}

		public string NoMapValue
		{
			get;
			set;
		}
	}
}
