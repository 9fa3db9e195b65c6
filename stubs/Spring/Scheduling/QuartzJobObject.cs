// A small working replacement of Spring.NET's QuartzJobObject, written for GalraRo, over Quartz 3:
// the job runs ExecuteInternal synchronously and returns a completed task.
using System.Threading.Tasks;

namespace Spring.Scheduling.Quartz
{
    public abstract class QuartzJobObject : global::Quartz.IJob
    {
        public Task Execute(global::Quartz.IJobExecutionContext context)
        {
            ExecuteInternal(context);
            return Task.CompletedTask;
        }

        protected abstract void ExecuteInternal(global::Quartz.IJobExecutionContext context);
    }
}
