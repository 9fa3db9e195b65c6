/*
 * Exit codes shared by the actions; the bare -1 returns elsewhere equal FAIL.
 */
namespace GalraRo.BuildTools
{
	public struct Constantes
	{
		public const int SUCCESS = 0;
		public const int FAIL = -1;
	}
}
