/*
 * Runs the action chosen by the first argument, and its result becomes the exit code.
 */
using GalraRo.BuildTools;

namespace GalraRo.BuildTools
{
	internal class Program
	{

		public static int Main(string[] args)
		{
			var action = BuildAction.Create(args);
			return action != null ? action.Execute() : -1;
		}
	}
}
