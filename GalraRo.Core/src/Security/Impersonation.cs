/*
 * Switches the current thread to another Windows account: Impersonate reverts any existing
 * impersonation, logs the account on interactively, duplicates the token and impersonates it,
 * keeping the resulting context in a shared static field. Undo ends that impersonation through the
 * same field, so it needs a prior successful Impersonate, and a second Impersonate replaces the
 * stored context so only the latest can be undone. Impersonate reports failure as false rather
 * than an exception, without saying which step failed.
 */
using System;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows;

namespace GalraRo.Core.Security
{
		// ====================================================================================================
		// CLASS: Impersonation
		// ====================================================================================================
		// Impersonates a given user. 
        // ====================================================================================================
        public static class Impersonation
        {
			// ====================================================================================================
			// DEFINES:
			//	LOGON32_LOGON_INTERACTIVE
			//	LOGON32_LOGON_NEW_CRENDENTIALS.
			//	LOGON32_PROVIDER_DEFAULT.
			// ====================================================================================================
			#region DEFINES
			private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
			private const int LOGON32_LOGON_INTERACTIVE = 2;
			private const int LOGON32_PROVIDER_DEFAULT = 0;
			#endregion
			// ====================================================================================================
			// Field: 
			//	impersonationContext.
			// ====================================================================================================
			#region Attributes
			private static WindowsImpersonationContext impersonationContext;
			
			#endregion
			#region windows function calls
			[DllImport("advapi32.dll")]
			static extern int LogonUser(string lpszUserName, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, ref IntPtr phToken);
			[DllImport("advapi32.dll")]
			static extern int LogonUserA(string lpszUserName, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, ref IntPtr phToken);
			[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
			static extern int DuplicateToken(IntPtr hToken, int impersonationLevel, ref IntPtr hNewToken);
			[DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
			static extern bool RevertToSelf();
			[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
			private static extern bool CloseHandle(IntPtr handle);
			#endregion
			// ====================================================================================================
			// Public Function:
			//	Impersonate [ImpersonatedUser]
			// ====================================================================================================
			public static bool Impersonate(string domain, string userName, string password)
			{
				IntPtr tokenHandle = new IntPtr(0);
				IntPtr dupeTokenHandle = new IntPtr(0);
				// Reverting first makes the logon run as the process identity; if RevertToSelf
				// fails nothing has been opened and the method returns false.
				if (RevertToSelf())
				{
					// LogonUserA and DuplicateToken return nonzero on success; any zero result
					// falls through to the cleanup below.
					if (LogonUserA(userName, domain, password, LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, ref tokenHandle) != 0)
					{
						if (DuplicateToken(tokenHandle, 2, ref dupeTokenHandle) != 0)
						{
							WindowsIdentity newId = new WindowsIdentity(dupeTokenHandle);
							impersonationContext = newId.Impersonate();
							if (impersonationContext != null)
							{
								// On success both native handles are released here; the
								// impersonation stays in effect until Undo.
								CloseHandle(tokenHandle);
								CloseHandle(dupeTokenHandle);
								return true;
							}
						}
					}
				}

				// Closes only the handles that were actually obtained; a zero handle means that
				// step never produced one.
				if (tokenHandle != IntPtr.Zero)
					CloseHandle(tokenHandle);

				if (dupeTokenHandle != IntPtr.Zero)
					CloseHandle(dupeTokenHandle);

				return false;
			}

			public static void Undo()
            {
                // Throws NullReferenceException when no Impersonate call has succeeded yet.
                impersonationContext.Undo();
            }
		}
}
