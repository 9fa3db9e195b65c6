using System;
using System.ServiceProcess;
using System.Threading;

namespace GalraRo.Atualizador.WS
{
    public static class Program
    {
        private static void Main()
        {
            var servico = new AtualizadorWindowsService();

            // From a console, and under Mono (no Windows service manager), the service runs as a
            // console process until it is ended.
            if (Environment.UserInteractive || Environment.OSVersion.Platform == PlatformID.Unix)
            {
                servico.Iniciar();
                Thread.Sleep(Timeout.Infinite);
            }
            else
            {
                ServiceBase.Run(servico);
            }
        }
    }
}
