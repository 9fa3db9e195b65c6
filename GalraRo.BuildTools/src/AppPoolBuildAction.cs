/*
 * Stops or starts the IIS application pool named by Arguments[1], as Arguments[2] says ("stop" or
 * "start"), through Microsoft.Web.Administration.
 */
namespace GalraRo.BuildTools
{
	public class AppPoolBuildAction : BuildAction
	{
		public AppPoolBuildAction(string[] arguments) : base(arguments)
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
						var pool = server.ApplicationPools[name];
						if (pool != null)
							pool.Stop();
					}
					break;
				case "start":
					{
						var pool = server.ApplicationPools[name];
						if (pool != null)
							pool.Start();
					}
					break;
			}

			// An unknown action word or pool name changes nothing but still returns SUCCESS.
			return Constantes.SUCCESS;
		}
	}
}
