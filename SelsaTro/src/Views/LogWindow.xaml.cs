/*
 * Window that shows log text, optionally starting with fixed text, where callers add timestamped
 * lines through the logEmitido delegate.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SelsaTro.Views
{
    public partial class LogWindow : Window
    {
        public Action<string> logEmitido;

        public LogWindow(string logFixo = null)
        {
            InitializeComponent();
            if (!string.IsNullOrEmpty(logFixo))
            {
                txtLog.AppendText(logFixo);
            }
            logEmitido = (log) =>
            {
                // Dispatcher.Invoke runs the append on the UI thread, so logEmitido can be called
                // from worker threads.
                this.Dispatcher.Invoke(() => 
                {
                    txtLog.AppendText($"{DateTime.Now} {log} \n");
                    txtLog.ScrollToEnd();
                });
            };
        }
    }
}
