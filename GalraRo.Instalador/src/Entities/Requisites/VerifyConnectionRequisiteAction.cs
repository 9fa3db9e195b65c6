/*
 * Passes when any listed remote address can be reached, testing each in turn and stopping at the
 * first success; an empty or missing list also passes. Without RunAs, MuTools.CheckConnection is
 * called directly. With RunAs, the MuTools command line is run through PsTools, as LocalSystem or
 * with the given login and password, and an exit code of 0 counts as success.
 */
using Common.Logging;
using GalraRo.Instalador.Entities.Tools;
using System.Collections.Generic;
using System.Linq;

namespace GalraRo.Instalador.Entities.Requisites
{
    public class VerifyConnectionRequisiteAction : RequisiteAction
    {
        public User RunAs { get; set; }

        public IList<RemoteAddress> RemoteAddresses { get; set; }

        public override bool Check()
        {
            if (RemoteAddresses == null || RemoteAddresses.Any() == false)
            {
                return true;
            }

            foreach (var remoteAddress in RemoteAddresses)
            { 
                if (RunAs != null)
                {
                    // When RunAs has an empty Login, a direct check runs first; if it fails, the
                    // code goes on to PsExec with that empty login.
                    if (string.IsNullOrEmpty(RunAs.Login) && MuTools.GetInstance().CheckConnection(remoteAddress.Address, remoteAddress.Port))
                    {
                        return true;
                    }

                    int result;

                    if (RunAs.Login == "LocalSystem")
                    {
                        result = PsTools.New().PsExecAsLocalSystem(MuTools.GetInstance()
                            .GetFullPathAndArguments(remoteAddress.Address, remoteAddress.Port));

                        // Only the LocalSystem branch logs the exit code.
                        LogManager.GetLogger<VerifyConnectionRequisiteAction>().Info($"exitcode: {result}");

                        if (result == 0)
                        {
                            return true;
                        }

                        continue;
                    }

                    result = PsTools.New().PsExec(MuTools.GetInstance()
                            .GetFullPathAndArguments(remoteAddress.Address, remoteAddress.Port), null, RunAs.Login, RunAs.Password);

                    if (result == 0)
                    {
                        return true;
                    }

                    continue;
                }

                if (MuTools.GetInstance().CheckConnection(remoteAddress.Address, remoteAddress.Port))
                {
                    return true;
                }
            }

            return false;

        }
    }
}
