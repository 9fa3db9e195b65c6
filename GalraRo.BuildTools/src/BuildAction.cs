/*
 * Base class of the command-line actions: each subclass keeps the full argument array, with the
 * action keyword in Arguments[0], and implements Execute to return the process exit code.
 */
namespace GalraRo.BuildTools
{
	public abstract class BuildAction
	{
		public string[] Arguments { get; set; }

		protected BuildAction(params string[] arguments)
		{
			this.Arguments = arguments;
		}

		public abstract int Execute();

		public static BuildAction Create(params string[] arguments)
		{
			if (arguments.Length == 0) return null;
			// Keywords are matched case-sensitively, and an empty array or an unknown keyword
			// returns null.
			switch (arguments[0])
			{
				case "xmldata":
					return new Actions.XmlDataBuildAction(arguments);
				case "changexmldata":
					return new Actions.ChangeXmlDataBuildAction(arguments);
				case "getxmldata":
					return new GetXmlDataBuildAction(arguments);
				case "writetofile":
					return new WriteToFileDataBuildAction(arguments);
				case "versionnumber":
					return new Actions.VersionNumberBuildAction(arguments);
				case "site":
					return new SiteBuildAction(arguments);
				case "apppool":
					return new AppPoolBuildAction(arguments);
			}
			return null;
		}
	}
}
