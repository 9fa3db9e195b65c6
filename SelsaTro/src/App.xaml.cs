using SelsaTro.CasosDeUso;
using System.Windows;
using System.Windows.Threading;
namespace SelsaTro {
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application {
        /// <summary>
        /// Captura todas exceções não tratadas e grava log
        /// </summary>
        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e) {
            GravarLog.LogToFile("Excecao nao tratada disparada\n" + ObterStackTraceCompleta.Obter(e.Exception));
            // Marking the exception handled stops WPF from ending the process before the message
            // below is shown.
            e.Handled = true;
            MessageBox.Show("Houve um erro inesperado. Um log foi gerado. Contacte o suporte", "Erro", MessageBoxButton.OK, MessageBoxImage.Error);
            // The application still closes after any unhandled exception; the log is written
            // first.
            Current.Shutdown();
        }
    }
}
