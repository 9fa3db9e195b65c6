/*
 * Stops or starts the IIS site named by Arguments[1], as Arguments[2] says ("stop" or "start"),
 * through Microsoft.Web.Administration.
 */
namespace GalraRo.BuildTools
{
	public class SiteBuildAction : BuildAction
	{
		public SiteBuildAction(string[] arguments) : base(arguments)
		{
		}

		public override int Execute()
		{
			if (Arguments.Length < 3) return Constantes.FAIL;
			var name = Arguments[1];
			var action = Arguments[2];

			if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(action)) return Constantes.FAIL;

			Microsoft.Web.Administration.ServerManager server = new Microsoft.Web.Administration.ServerManager();
			switch (action)
			{
				case "stop":
					{
						var site = server.Sites[name];
						if (site != null)
							site.Stop();
					}
					break;
				case "start":
					{
						var site = server.Sites[name];
						if (site != null)
							site.Start();
					}
					break;
			}

			// A missing site or any other action word does nothing but still returns SUCCESS.
			return Constantes.SUCCESS;
		}
	}
}
