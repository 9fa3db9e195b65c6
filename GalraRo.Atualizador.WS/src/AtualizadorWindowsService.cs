using System;
using System.Configuration;
using System.ServiceProcess;
using Common.Logging;
using GalraRo.Atualizador.Jobs;
using Quartz;
using Quartz.Impl;

namespace GalraRo.Atualizador.WS
{
    /// <summary>
    /// The Windows service GalraRo.Atualizador: schedules AtualizadorWindowsServiceJob and PluginsJob
    /// with Quartz, each on the interval (hh:mm:ss) of the appSetting named after it, the first run
    /// at the start; a job without one is not scheduled.
    /// </summary>
    public class AtualizadorWindowsService : ServiceBase
    {
        private IScheduler _scheduler;

        public AtualizadorWindowsService()
        {
            ServiceName = "GalraRo.Atualizador";
        }

        protected override void OnStart(string[] args) => Iniciar();

        protected override void OnStop() => _scheduler?.Shutdown(true).Wait();

        public void Iniciar()
        {
            _scheduler = new StdSchedulerFactory().GetScheduler().Result;

            foreach (var job in new[] { typeof(AtualizadorWindowsServiceJob), typeof(PluginsJob) })
            {
                var intervalo = ConfigurationManager.AppSettings[job.Name];
                if (string.IsNullOrEmpty(intervalo))
                    continue;

                _scheduler.ScheduleJob(JobBuilder.Create(job).WithIdentity(job.Name).Build(),
                    TriggerBuilder.Create().StartNow().WithSimpleSchedule(s => s.WithInterval(TimeSpan.Parse(intervalo)).RepeatForever()).Build()).Wait();

                LogManager.GetLogger<AtualizadorWindowsService>().Info($"Job {job.Name} agendado a cada {intervalo}");
            }

            _scheduler.Start().Wait();
        }
    }
}
