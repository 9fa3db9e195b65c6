namespace GalraRo.Core.Reflection
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Reflection;
	/// <summary>
	/// Reads assembly metadata and loads types by name or from files next to this library.
	/// </summary>
	public static class AssemblyHelper
	{
		#region [ Methods ]

		/// <summary>
		/// Recupera um attributo de uma assembly
		/// </summary>
		/// <typeparam name="T">
		/// Tipo attributo a ser utilizado
		/// </typeparam>
		/// <param name="assemblyName">
		/// Nome da assembly
		/// </param>
		/// <returns>
		/// Attributo da assembly
		/// </returns>
		public static T GetAssemblyAttribute<T>(string assemblyName) where T : Attribute
		{
			T assemblyAttribute = null;
			// Assembly.Load throws when the name cannot be resolved, so the null check below does
			// not cover a missing assembly.
			Assembly assembly = Assembly.Load(assemblyName);
			if (assembly != null && Attribute.IsDefined(assembly, typeof(T)))
				assemblyAttribute = (T)Attribute.GetCustomAttribute(assembly, typeof(T));

			return assemblyAttribute;
		}

		/// <summary>
		/// Recupera a assembly pelo nome
		/// </summary>
		/// <param name="name">
		/// Nome da assembly
		/// </param>
		/// <returns>
		/// Assembly pelo nome informado
		/// </returns>
		public static Assembly GetAssemblyByName(string name)
		{
			return Assembly.Load(name);
		}

		/// <summary>
		/// Retorna o Company informado na assembly
		/// </summary>
		/// <param name="assemblyName">
		/// Nome da assembly
		/// </param>
		/// <returns>
		/// Company da assembly informada pelo nome
		/// </returns>
		public static string GetAssemblyCompany(string assemblyName)
		{
			string result = null;

			// Returns null when the assembly has no company attribute.
			AssemblyCompanyAttribute assemblyCompanyAttribute = GetAssemblyAttribute<AssemblyCompanyAttribute>(
				assemblyName);

			if (assemblyCompanyAttribute != null)
				result = assemblyCompanyAttribute.Company;

			return result;
		}

		/// <summary>
		/// Retorna a descrição da assembly informada
		/// </summary>
		/// <param name="assemblyName">
		/// Nome da assembly
		/// </param>
		/// <returns>
		/// Descrição da assembly informada
		/// </returns>
		public static string GetAssemblyDescription(string assemblyName)
		{
			string result = null;

			AssemblyDescriptionAttribute assemblyDescriptionAttribute = GetAssemblyAttribute
				<AssemblyDescriptionAttribute>(assemblyName);
			if (assemblyDescriptionAttribute != null)
				result = assemblyDescriptionAttribute.Description;

			return result;
		}

		/// <summary>
		/// Recupera as informações basicas da assembly
		/// </summary>
		/// <param name="assemblyName">
		/// Nome da assembly
		/// </param>
		/// <returns>
		/// Informações basicas da assembly
		/// </returns>
		public static AssemblyInfo GetAssemblyInfo(string assemblyName)
		{
			// Each getter loads the assembly by name again, so the same name is resolved four
			// times.
			AssemblyInfo info = new AssemblyInfo
			{
				Company = GetAssemblyCompany(assemblyName),
				Description = GetAssemblyDescription(assemblyName),
				Title = GetAssemblyTitle(assemblyName),
				Version = GetAssemblyVersion(assemblyName)
			};

			return info;
		}

		/// <summary>
		/// Retorna o title (Titulo) da assembly informada
		/// </summary>
		/// <param name="assemblyName">
		/// Nome da assembly
		/// </param>
		/// <returns>
		/// Titulo da assembly informada
		/// </returns>
		public static string GetAssemblyTitle(string assemblyName)
		{
			string result = null;

			AssemblyTitleAttribute assemblyTitleAttribute = GetAssemblyAttribute<AssemblyTitleAttribute>(assemblyName);
			if (assemblyTitleAttribute != null)
				result = assemblyTitleAttribute.Title;

			return result;
		}

		/// <summary>
		/// Retorna a versão da assembly informada
		/// </summary>
		/// <param name="assemblyName">
		/// Nome da assembly
		/// </param>
		/// <returns>
		/// Versão da assembly informada
		/// </returns>
		public static string GetAssemblyVersion(string assemblyName)
		{
			return GetAssemblyVersion(Assembly.Load(assemblyName));
		}

		/// <summary>
		/// Retorna a versão da assembly atual
		/// </summary>
		/// <returns>
		/// Versão da assembly atual
		/// </returns>
		public static string GetAssemblyVersion()
		{
			return GetAssemblyVersion(Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Retorna a versão da assembly de onde o tipo foi carregado
		/// </summary>
		/// <param name="type">
		/// Tipo para ser utilizado
		/// </param>
		/// <returns>
		/// Versão da assembly de onde o tipo foi carregado
		/// </returns>
		public static string GetAssemblyVersion(Type type)
		{
			return GetAssemblyVersion(type.Assembly);
		}

		/// <summary>
		/// Retorna a versão de uma determinada assembly
		/// </summary>
		/// <param name="assembly">
		/// Asembled a ser utilizada
		/// </param>
		/// <returns>
		/// Versão da assembly informada
		/// </returns>
		private static string GetAssemblyVersion(Assembly assembly)
		{
			string result = null;
			AssemblyName name = assembly.GetName();
			result = name.Version.ToString();
			return result;
		}


		/// <summary>
		/// Retorna um type caso exista um que confira com o valor do typeName
		/// </summary>
		/// <param name="typeName">Nome do type</param>
		/// <returns>Type caso exista</returns>
		public static Type GetType(string typeName)
		{
			if (string.IsNullOrEmpty(typeName))
				return null;
			// Only "Type, Assembly" with exactly one comma takes the explicit load path; a full
			// name with version and culture has more parts and goes to Type.GetType.
			string[] tipoPartes = typeName.Split(',');
			// Type.GetType returns null for a type outside mscorlib and the calling assembly
			// unless the name includes the assembly.
			if (tipoPartes.Length != 2)
				return Type.GetType(typeName);
			Assembly assembly = Assembly.Load(tipoPartes[1].Trim());
			return assembly != null ? assembly.GetType(tipoPartes[0].Trim()) : null;
		}

		/// <summary>
		/// Recupera os tipos de uma assembly especifica
		/// </summary>
		/// <param name="assemblyName">
		/// Nome da assembly
		/// </param>
		/// <param name="type">
		/// Tipo base para busca
		/// </param>
		/// <returns>
		/// Tipos encontrados na assembly para o tipo base
		/// </returns>
		public static List<Type> GetTypes(string assemblyName, Type type)
		{
			List<Type> result = new List<Type>();

			Assembly assembly = Assembly.Load(assemblyName);
			if (assembly != null)
			{
				Type[] assemblyTypes = assembly.GetTypes();
				foreach (Type t in assemblyTypes)
				{
					// Matches interfaces by simple name only, so a same-named interface from
					// another namespace also counts.
					Type interfaceType = t.GetInterface(type.Name);
					if (interfaceType != null)
						result.Add(t);
				}
			}

			return result;
		}

		/// <summary>
		/// Recupera os tipos das assemblies da pasta da assembly atual
		/// </summary>
		/// <returns>
		/// Lista de tipos das assemblies da pasta da assembly atual
		/// </returns>
		public static List<Type> GetTypes()
		{
			// CodeBase is a file URI; Uri.LocalPath turns it into a directory path that
			// Directory.GetFiles accepts.
			var path = new Uri(Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase)).LocalPath;
			var assemblies = Directory.GetFiles(path, "*.dll");

			var result = new List<Type>();

			foreach (var name in assemblies)
			{
				try
				{
					// Each file is loaded from a temporary copy, so the original DLL stays
					// unlocked.
					var assembly = Load(name);
					// GetTypes throws ReflectionTypeLoadException when a dependency is missing,
					// and the whole assembly is then skipped.
					foreach (var tipos in assembly.GetTypes())
						result.Add(tipos);
				}
				catch (Exception)
				{
				}
			}

			return result;
		}

		/// <summary>
		/// Carrega uma cópia temporária da assembly, para que o arquivo original não fique bloqueado
		/// </summary>
		/// <param name="fileName">Caminho da assembly</param>
		/// <returns>Assembly carregada</returns>
		public static Assembly Load(string fileName)
		{
			// GetTempFileName creates an empty .tmp file; only its name is reused with a .dll
			// extension, and that empty file stays on disk.
			var copiedModulePath = Path.ChangeExtension(Path.GetTempFileName(), "dll");

			// Throws if the copy target already exists, and the copied files are never deleted.
			File.Copy(fileName, copiedModulePath);

			// LoadFile binds by path, so loading the same DLL twice gives two distinct assemblies
			// whose types do not compare as equal.
			return Assembly.LoadFile(copiedModulePath);
		}

		#endregion [ Methods ]
	}
}
