/*
 * Adds Abort to BackgroundWorker: OnDoWork records the thread running the work so Abort can abort
 * it. An abort is turned into a cancelled run, and the field is cleared on every exit.
 */
using System.ComponentModel;
using System.Threading;
namespace SelsaTro {
    public class AbortableBackgroundWorker : BackgroundWorker {
        private Thread workerThread;
        protected override void OnDoWork(DoWorkEventArgs e) {
            {
                workerThread = Thread.CurrentThread;
                try {
                    base.OnDoWork(e);
                }
                catch (ThreadAbortException) {
                    e.Cancel = true;
                    // ResetAbort stops the abort from being raised again once this catch ends.
                    Thread.ResetAbort();
                }
                finally {
                    workerThread = null;
                }
            }
        }
        public void Abort() {
            if (workerThread != null) {
                workerThread.Abort();
                workerThread = null;
            }
        }
    }
}
