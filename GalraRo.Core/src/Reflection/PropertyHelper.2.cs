namespace GalraRo.Core.Reflection
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Dynamic;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Text;
	using Microsoft.CSharp.RuntimeBinder;

	public class PropertyHelper
	{
		/// <summary>
		/// Busca uma propriedade pelo caminho dentro da instancia
		/// </summary>
		/// <param name="instance"></param>
		/// <param name="sufix"></param>
		/// <returns></returns>
		/// <remarks>
		/// Para buscar uma propriedade dentro da outra, ira se ultilizar o . na montagem, exemplo: instance.Name.
		/// Isso quer dizer que dentro de instance existe uma propriedade chamada Name.
		/// E que voce quer esta propriedade "Name".
		/// Caso esta "Name" tenha alguma instancia dentro dela voce pode buscar pelo path.
		/// exemplo: instance.Name.FirstName
		/// Isso quer dizer que voce quer a propriedade "FirstName" dentro de "Name", que tambem existe dentro de "instance"
		/// </remarks>
		public static Property GetProperty(object instance, string sufix, Dictionary<string, Property> propertyGraph = null)
		{
			// Dynamic objects are read by the first name of the path, the rest of the path on its
			// value; the result is wrapped without a PropertyInfo.
			if (instance is IDynamicMetaObjectProvider)
			{
				var dot = sufix?.IndexOf('.') ?? -1;
				var dynamicProperty = GetPropertyValue((IDynamicMetaObjectProvider)instance, dot < 0 ? sufix : sufix.Substring(0, dot));
				if (dot >= 0 && dynamicProperty != null)
					return GetProperty(dynamicProperty, sufix.Substring(dot + 1), propertyGraph);
				// A dynamic member holding null yields a property with a null value and type.
				var type = dynamicProperty?.GetType();
				return new Property
				{
					Name = type?.Name,
					Type = type,
					Source = instance,
					Value = dynamicProperty
				};
			}

			Property property = null;

			if (string.IsNullOrEmpty(sufix))
				return null;

			string[] propriedadeArray = sufix.Split('.');
			if (propriedadeArray.Length == 0)
				return null;

			string nomeTopLevelPropriedade = propriedadeArray[0];
			string sufixo = string.Empty;
			StringBuilder subPropriedades = new StringBuilder();
			for (int i = 0; i < propriedadeArray.Length; i++)
				if (i > 0)
				{
					subPropriedades.Append(sufixo + propriedadeArray[i]);
					if (sufixo.Length == 0)
						sufixo = ".";
				}

			// For a non-empty list only its first element is searched.
			if (instance is IList)
				if (((IList)instance).Count > 0)
					instance = ((IList)instance)[0];

			Type instanceType = instance.GetType();
			PropertyInfo propertyInfo = null;
			try
			{
				// The first call finds only public instance properties; the second also finds
				// non-public ones.
				propertyInfo = instanceType.GetProperty(nomeTopLevelPropriedade) ??
					instanceType.GetProperty(nomeTopLevelPropriedade,
					BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty);
			}
			catch
			{
				try
				{
					if (instanceType.BaseType != null)
						propertyInfo = instanceType.BaseType.GetProperty(nomeTopLevelPropriedade);
				}
				catch
				{
					propertyInfo = null;
				}
			}

			if (propertyInfo == null)
				return null;

			// The graph key is the declaring type name plus the property, for example
			// "Customer.Address", so values are shared across lookups within one walk.
			var propertyPath = (propertyInfo.DeclaringType != null) ?
				$"{propertyInfo.DeclaringType.Name}.{nomeTopLevelPropriedade}" : nomeTopLevelPropriedade;


			Property currentProperty = propertyGraph != null && propertyGraph.ContainsKey(propertyPath)
				&& ReferenceEquals(propertyGraph[propertyPath].Source, instance)
				? propertyGraph[propertyPath] : null;


			// A value cached in the graph for the same source instance is reused instead of reading the property again; a
			// cached null is read again.
			object value = currentProperty?.Value ?? propertyInfo.GetValue(instance, null);

			propertyGraph = propertyGraph ?? new Dictionary<string, Property>();
			// Only intermediate steps of a path are stored in the graph; the last property is
			// returned, not stored.
			if (subPropriedades.Length > 0)
			{
				Property graphProperty = new Property
				{
					Name = nomeTopLevelPropriedade,
					PropertyInfo = propertyInfo,
					Source = instance,
					Value = value,
					Type = value?.GetType()
				};

				if (!propertyGraph.ContainsKey(propertyPath))
					propertyGraph.Add(propertyPath, graphProperty);
				else
					propertyGraph[propertyPath] = graphProperty;
			}

			// A null intermediate value ends the walk and returns that intermediate property
			// rather than null.
			property = subPropriedades.Length <= 0 || value == null
				? new Property
				{
					PropertyInfo = propertyInfo,
					Source = instance,
					Value = value,
					PropertyGraph = propertyGraph
				}
				: GetProperty(value, subPropriedades.ToString(), propertyGraph);

			return property;
		}

		/// <summary>
		/// Busca o valor de uma propriedade pelo seu path dentro da instancia
		/// </summary>
		/// <param name="o">Instancia</param>
		/// <param name="member">path</param>
		/// <returns>Retorna o valor da propriedade</returns>
		/// <remarks>
		/// Para buscar uma propriedade dentro da outra, ira se ultilizar o . na montagem, exemplo: instance.Name.
		/// Isso quer dizer que dentro de instance existe uma propriedade chamada Name.
		/// E que voce quer esta propriedade "Name".
		/// Caso esta "Name" tenha alguma instancia dentro dela voce pode buscar pelo path.
		/// exemplo: instance.Name.FirstName.
		/// Isso quer dizer que voce quer a propriedade "FirstName" dentro de "Name", que tambem existe dentro de "instance".
		/// </remarks>
		public static object GetPropertyValue(IDynamicMetaObjectProvider o, string member)
		{
			if (o == null)
				throw new ArgumentNullException("o");
			if (member == null)
				throw new ArgumentNullException("member");

			Type type = o.GetType();

			var dynamicObject = o as IDynamicMetaObjectProvider;
			if (dynamicObject != null)
			{
				// Builds the same get-member binding the C# compiler emits for obj.Member, so
				// ExpandoObject and DynamicObject members can be read by name.
				ParameterExpression param = Expression.Parameter(typeof(object));
				DynamicMetaObject mobj = dynamicObject.GetMetaObject(param);
				GetMemberBinder binder = (GetMemberBinder)Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, member, type, new[]
				{
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
				});
				DynamicMetaObject ret = mobj.BindGetMember(binder);
				// The update label is required in a binder rule body; without it Compile fails on
				// the jump the rule contains.
				BlockExpression final = Expression.Block(
					Expression.Label(CallSiteBinder.UpdateLabel),
					ret.Expression
				);
				LambdaExpression lambda = Expression.Lambda(final, param);
				// A new delegate is compiled on each call, which is costly when called in a loop.
				Delegate fastPropertyAccess = lambda.Compile();

				return fastPropertyAccess.DynamicInvoke(o);
			}

			// Never reached, because the parameter is already typed as IDynamicMetaObjectProvider.
			return o.GetType().GetProperty(member, BindingFlags.Public | BindingFlags.Instance).GetValue(o, null);
		}

		public static object GetPropertyValue(object instance, string sufix)
		{
			object result = null;
			Property property = GetProperty(instance, sufix);
			if (property != null)
				result = property.Value;

			return result;
		}
	}
}
