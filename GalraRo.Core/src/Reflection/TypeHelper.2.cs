namespace GalraRo.Core.Reflection
{
	#region [ REFERENCES ]

	using System;
	using System.Linq;
	using System.Reflection;

	#endregion [ REFERENCES ]

	/// <summary>
	/// Classe para ajudar na manipulação de tipos
	/// </summary>
	public static class TypeHelper
	{
		#region [ METHODS ]

		/// <summary>
		/// Retorna a definição de tipo de uma instancia generica
		/// </summary>
		/// <param name="instance">
		/// Instancia a ser utilizada
		/// </param>
		/// <returns>
		/// Definição de tipo da instancai generica
		/// </returns>
		public static Type GetGenericType(this object instance)
		{
			// Throws InvalidOperationException for a type that is not generic.
			return instance.GetType().GetGenericTypeDefinition();
		}

		public static T GetInstance<T>()
		{
			return GetInstance<T>(typeof(T));
		}

		/// <summary>
		/// Recupera uma instancia do tipo informado
		/// </summary>
		/// <typeparam name="T">
		/// Tipo da instancia
		/// </typeparam>
		/// <param name="type">
		/// Tipo
		/// </param>
		/// <returns>
		/// INstancia do tipo informado
		/// </returns>
		public static T GetInstance<T>(Type type)
		{
			object result = GetInstance(type);

			T arg = default(T);
			if (result != null)
				arg = (T)result;

			return arg;
		}

		/// <summary>
		/// Recupera um instancia do tipo informado
		/// </summary>
		/// <param name="type">
		/// Tipo da instancia
		/// </param>
		/// <returns>
		/// Instancia do tipo informado
		/// </returns>
		public static object GetInstance(this Type type, params object[] ctorParams)
		{
			// A null or empty ctorParams calls the parameterless constructor; a missing matching
			// constructor throws MissingMethodException.
			return Activator.CreateInstance(type, ctorParams);
		}

		public static object GetInstance(this Type type)
		{
			return GetInstance(type, (object[])null);
		}

		/// <summary>
		/// Recupera a instancia da assembly, nome de tipo e interface informados
		/// </summary>
		/// <typeparam name="T">
		/// Tipo da instacia
		/// </typeparam>
		/// <param name="assemblyName">
		/// Nome da assembly
		/// </param>
		/// <param name="typeName">
		/// Nome do tipo
		/// </param>
		/// <param name="interfaceType">
		/// Interface
		/// </param>
		/// <returns>
		/// Retora a instancia do tipo gerado
		/// </returns>
		public static T GetInstance<T>(string assemblyName, string typeName, Type interfaceType)
		{
			T result = default(T);

			Assembly assembly = Assembly.Load(assemblyName);
			if (assembly != null)
			{
				Type type = assembly.GetType(typeName);
				if (type != null)
				{
					// Matches the interface by full name, so an interface with the same name from
					// another assembly version also counts.
					var typeInterface = type.GetInterface(interfaceType.FullName);
					if (typeInterface != null)
						result = (T)TypeHelper.GetInstance(type);
				}
			}

			return result;
		}

		public static object GetInstanceFromTypeName(string typeName)
		{
			return GetInstanceFromTypeName(typeName, null);
		}

		/// <summary>
		/// Cria uma nova instancia de um tipo utilizando sua definição com o nome.
		/// </summary>
		/// <typeparam name="T">Tipo da instancia a ser retornada.</typeparam>
		/// <param name="typeName">Definição do tipo no formato: [nome do tipo], [assembly]; Caso o tipo exista no core não é necessario informar a assembly.</param>
		/// <returns>Uma instancia do tipo informado</returns>
		/// <example>
		/// Exemplo 1 (Tipo com assembly):
		/// 
		/// instanceType = "System.Web.UI.Page, System.Web, Version = 4.0.0.0, Culture = neutral, PublicKeyToken = b03f5f7f11d50a3a"
		/// 
		/// var instance = GetInstanceFromTypeName(instanceType);
		/// 
		/// Exemplo 2 (Mesmo tipo só que sem assembly):
		/// 
		/// instanceType = "System.Web.UI.Page"
		/// 
		/// var instance = GetInstanceFromTypeName(instanceType);
		/// 
		/// </example>
		public static T GetInstanceFromTypeName<T>(string typeName)
		{
			return (T)GetInstanceFromTypeName(typeName);
		}

		/// <summary>
		/// Cria uma nova instancia de um tipo utilizando sua definição com o nome.
		/// </summary>
		/// <param name="typeName">Definição do tipo no formato: [nome do tipo], [assembly]; Caso o tipo exista no core não é necessario informar a assembly.</param>
		/// <returns>Uma instancia do tipo informado</returns>
		/// <example>
		/// Exemplo 1 (Tipo com assembly):
		/// 
		/// instanceType = "System.Web.UI.Page, System.Web, Version = 4.0.0.0, Culture = neutral, PublicKeyToken = b03f5f7f11d50a3a"
		/// 
		/// var instance = GetInstanceFromTypeName(instanceType);
		/// 
		/// Exemplo 2 (Mesmo tipo só que sem assembly):
		/// 
		/// instanceType = "System.Web.UI.Page"
		/// 
		/// var instance = GetInstanceFromTypeName(instanceType);
		/// 
		/// </example>
		public static object GetInstanceFromTypeName(string typeName, params object[] ctorParams)
		{
			// Only "Type, Assembly" with exactly one comma loads the assembly; a full qualified
			// name has more parts and is passed whole to Type.GetType.
			string[] typeParts = typeName.Split(',');

			Type type = null;
			if (typeParts.Length == 2)
			{
				// Assembly.Load throws instead of returning null, so an unknown assembly name
				// throws here.
				var assembly = AssemblyHelper.GetAssemblyByName(typeParts[1].Trim());
				if (assembly == null)
					return null;

				type = assembly.GetType(typeParts[0].Trim());
			}

			if (type == null)
				type = Type.GetType(typeName);

			if (type == null)
				return null;

			return GetInstance(type, ctorParams);
		}

		/// <summary>
		/// Verifica se o instancia implementa uma interface
		/// </summary>
		/// <param name="instance">
		/// Instancia
		/// </param>
		/// <param name="interfaceType">
		/// Interface a ser verificada
		/// </param>
		/// <returns>
		/// <strong>true</strong> Caso implemente a interface <br/>
		/// <strong>false</strong> Caso nã implemente a interface
		/// </returns>
		public static bool Implements(this object instance, Type interfaceType)
		{
			// Compares interfaces by full name, so the same interface from two loaded copies of
			// one assembly still matches.
			return instance.GetType().GetInterfaces().Where(i => i.FullName == interfaceType.FullName).Count() > 0;
		}

		/// <summary>
		/// Verifica se o tipo de uma instancia, extende o tipo informado
		/// </summary>
		/// <param name="instance">
		/// Instancia a ser utilizada
		/// </param>
		/// <param name="requiredType">
		/// Tipo a ser comparado com a instancia
		/// </param>
		/// <returns>
		/// <strong>true</strong> Caso o tipo da instancia extenda o tipo <br/>
		/// <strong>false</strong> Caso nã extenda o tipo informado
		/// </returns>
		public static bool IsExtends(this object instance, Type requiredType)
		{
			return IsExtends(instance.GetType(), requiredType);
		}

		public static bool IsExtends(this Type type, Type requiredType)
		{
			// For generic types only the type arguments are tested; List<Foo> answers for Foo, not
			// for List.
			if (type.IsGenericType)
			{
				Type[] generics = type.GetGenericArguments();
				if (generics.Count() == 0)
					return false;

				foreach (var subType in generics)
				{
					if (requiredType.IsAssignableFrom(subType))
						return true;
					if (IsExtends(subType, requiredType))
						return true;
				}
			}
			else
			{
				return requiredType.IsAssignableFrom(type);
			}

			return false;
		}

		/// <summary>
		/// Verifica se uma instancia e do tipo informado
		/// </summary>
		/// <param name="instance">
		/// Instancia a ser verificada
		/// </param>
		/// <param name="requiredType">
		/// Tipo a ser comparado com a instancia
		/// </param>
		/// <returns>
		/// <strong>true</strong> caso o tipo da instancia extenda o tipo informado <br/>
		/// <strong>false</strong> Caso nao extenda o tipo
		/// </returns>
		public static bool IsInstanceOf(this object instance, Type requiredType)
		{
			// Tests whether the instance is of requiredType or of a type derived from it.
			return requiredType.IsInstanceOfType(instance);
		}

		#endregion [ METHODS ]
	}
}
