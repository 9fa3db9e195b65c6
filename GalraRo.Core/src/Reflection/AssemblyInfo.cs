namespace GalraRo.Core.Reflection
{
	#region [ REFERENCES ]

	#endregion [ REFERENCES ]

	/// <summary>
	/// Informações básicas de uma assembly
	/// </summary>
	public class AssemblyInfo
	{
		#region [ Properties ]

		public string Company
		{
			get;
			set;
		}

		public string Description
		{
			get;
			set;
		}

		public string Title
		{
			get;
			set;
		}

		public string Version
		{
			get;
			set;
		}

		#endregion [ Properties ]
	}
}
