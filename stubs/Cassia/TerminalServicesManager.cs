// A plain stand-in for Cassia, the Windows Terminal Services library, written for GalraRo.
// Terminal Services is a host facility: the only session is this process's local one (no client).
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Cassia
{
    public class TerminalServicesManager
    {
        public ITerminalServicesSession CurrentSession => new TerminalServicesSession();

        public IList<ITerminalServicesSession> GetSessions()
        {
            return new List<ITerminalServicesSession> { CurrentSession };
        }
    }

    public interface ITerminalServicesSession
    {
        int SessionId { get; }
        string UserName { get; }
        string ClientName { get; }
    }

    internal class TerminalServicesSession : ITerminalServicesSession
    {
        public int SessionId => Process.GetCurrentProcess().SessionId;
        public string UserName => Environment.UserName;
        public string ClientName => string.Empty;
    }
}
