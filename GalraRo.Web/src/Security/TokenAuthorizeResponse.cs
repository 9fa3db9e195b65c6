/*
 * Data holder with one settable Message string and no behavior.
 */
namespace GalraRo.Web.Security
{
	public class TokenAuthorizeResponse
	{
		public string Message { get; set; }
	}
}
