/*
 * Holds a session's user name together with its UserCredential data.
 */
using GalraRo.Core.Security.Credentials;

namespace GalraRo.Core.Security
{
	public class AuthSessionBase
	{
		public UserCredential UserData { get; set; }

		public string UserName { get; set; }
	}


}
