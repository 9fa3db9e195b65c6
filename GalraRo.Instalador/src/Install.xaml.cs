/*
 * Lists the installable packages from packages.json, kept next to the executable, and installs
 * them. Packages are filtered by the software names given to the constructor, by their Disabled
 * flag and by the OS bitness. Window_Loaded calls LoadPackages, which fills the list box and then,
 * on a BackgroundWorker, asks each package whether it is already installed so the main button can
 * be labelled. button_Click installs every listed package on another worker, checks for the Node
 * files and the psmodules folder to choose its message, and reloads the list if the install
 * throws. The Packages collection is the state shared by these steps.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Environment = System.Environment;
using GalraRo.Core.Logging;
using GalraRo.Instalador.Entities;
using GalraRo.Instalador.UseCases;
using GalraRo.Instalador.Utils;
using Newtonsoft.Json;

namespace GalraRo.Instalador
{
    public partial class Install
    {
        public ObservableCollection<Package> Packages { get; set; }
        /// <summary>
        /// A null list turns the software filter off, so every package from the file passes the
        /// first filter.
        /// </summary>
        public List<string> SoftwaresToInstall { get; set; }

        public Install(List<string> softwaresToInstall = null)
        {
            this.InitializeComponent();
            this.lblVersao.Content = ObterVersaoAssembly.ObterSomentePrincipalESecundaria();
            this.SoftwaresToInstall = softwaresToInstall;
        }

        private void LoadPackages()
        {
            var log = new LogMU(new[] { "Install.xaml", "LoadPackages" }, false, true);

            // CodeBase is a URI, so LocalPath turns it into a file path; packages.json is looked
            // up beside the assembly, not in the current working directory.
            var assemblyPath = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
            var packageFilePath = Path.Combine(Path.GetDirectoryName(assemblyPath), @"packages.json");

            var packages = packageFilePath
                .Pipe(File.ReadAllText)
                .Pipe((fileContent) =>
                    JsonConvert.DeserializeObject<List<Package>>(fileContent, new PackageJsonConverter())
                )
                .Pipe((packages_) =>
                    packages_.Where((package) =>
                    {
                        if (this.SoftwaresToInstall == null) return true;

                        // A package with no UsedBy gets an empty list, for which Any is false, so
                        // it is dropped whenever a filter is set. With SoftwaresToInstall ["X"],
                        // UsedBy ["all"] or ["X","Y"] is kept and ["Y"] is dropped.
                        var usedByList = package.UsedBy ?? new List<string>();

                        return usedByList.Any((usedBy) =>
                            usedBy == "all" || this.SoftwaresToInstall.Contains(usedBy));
                    })
                );

            // With nothing left to install the application shuts down; the return keeps the rest
            // of the method from running.
            if (packages == null || !packages.Any())
            {
                MessageBox.Show("Nenhum pacote a ser instalado");
                Application.Current.Shutdown();
                return;
            }

            // This tests the bitness of the OS, not of the process. A package with no
            // TargetPlatform is kept on both platforms.
            var platform = System.Environment.Is64BitOperatingSystem ? Platform.x64 : Platform.x86;

            // ToList runs the filters once, so the bound collection and the worker below go
            // through the same list.
            packages = packages.Where((p) => !p.Disabled && (!p.TargetPlatform.HasValue || p.TargetPlatform.Value == platform)).ToList();

            Packages = new ObservableCollection<Package>(packages);

            // LoadPackages is also called from the install worker's catch block, so the
            // ItemsSource assignment is sent to the UI thread.
            Dispatcher.Invoke(() => (this.listBox.ItemsSource = Packages ));

            var bw = new BackgroundWorker();

            // The installed-state checks run off the UI thread so the window stays responsive
            // while they run.
            bw.DoWork += (o, args) =>
            {
                foreach (var package in packages)
                {
                    package.CheckIfPackageIsInstalled();
                }
            };

            bw.RunWorkerCompleted += (sender, args) =>
            {
                if (args.Error != null)
                {
                    log.Error("Erro carregar pacote\n" + ObterStackTraceCompleta.Obter(args.Error) + ")");

                    MessageBox.Show("Erro ao carregar pacote. Um log sobre o erro foi gerado", "Erro", MessageBoxButton.OK,
                        MessageBoxImage.Error);

                    Application.Current.Shutdown();
                }

                // The label is Instalar while any package is not yet installed, and Configurar
                // when all are.
                Dispatcher.Invoke(() =>
                    this.button.Content = Packages.Any(p => !p.IsInstalled) ? "Instalar" : "Configurar"
                );
            };

            bw.RunWorkerAsync();
        }

        /**
         * Eventos
         */

        private void button_Click(object sender, RoutedEventArgs e)
        {
            var log = new LogMU(new[] { "Install.xaml", "button_Click" }, false, true);

            // Answering No returns before anything is changed.
            if (MessageBox.Show(this, "Instalar e configurar os pacotes?", this.Title, MessageBoxButton.YesNo,
                    MessageBoxImage.Question) == MessageBoxResult.No) return;

            // The button stays disabled while the worker runs and is set again in
            // RunWorkerCompleted, which blocks a second run starting at the same time.
            this.button.IsEnabled = false;

            var bw = new BackgroundWorker();

            bw.DoWork += (o, args) =>
            {

                try
                {
                    // DeletePackagesFolder's `@_` is called before any package is installed.
                    new DeletePackagesFolder().@_();

                    
                    // Packages install one after another, in list order, on the worker thread. An
                    // exception from one stops the loop and goes to the catch block below.
                    Packages.ToList().ForEach((package) => { package.Install(); });

                    // After installation the Node executables must exist. Only the paths that are
                    // missing are kept, so they can be named in the warning.
                    var missingFiles = new[]
                    {
                        @"C:\galraroWeb\node-v14\node.exe",
                        @"C:\galraroWeb\node-v14\npm.cmd",
                    }
                    .Where((caminho) => !File.Exists(caminho))
                    .ToList();

                    var psModulesOk = Directory.Exists(@"C:\galraroWeb\psmodules");

                    // The checks come in order: missing Node files first, then the psmodules
                    // folder. Only when both pass does the cleanup run and the success message
                    // appear.
                    if (missingFiles.Count > 0)
                    {
                        var message = "Os arquivos a seguir nao foram encontrados apos a instalacao: " + string.Join(", ", missingFiles) +
                            ". O pacote Node nao foi extraido corretamente. Verifique o log de instalacao e execute o instalador novamente.";
                        
                        // A MessageBox owned by this window must be shown on the UI thread, so the
                        // worker calls it through the Dispatcher.
                        this.Dispatcher.Invoke(() => 
                            MessageBox.Show(this, message, $"Aviso", MessageBoxButton.OK,
                                MessageBoxImage.Exclamation)
                        );
                    }
                    else if (!psModulesOk)
                    {
                        var message = @"Diretório C:\galraroWeb\psmodules não foi encontrado. " +
                            @"Isso pode indicar que o instalador não executou todas as tarefas que deveria. Verifique se seu usuário é administrador, se executou o instalador como administrador e tente executar o instalador novamente." +
                            @" Se o problema persistir contacte o suporte da Galraro";
                        
                        this.Dispatcher.Invoke(() => 
                            MessageBox.Show(this, message, $"Aviso", MessageBoxButton.OK,
                                MessageBoxImage.Exclamation)
                        );
                    }
                    else
                    {
                        new DeletePackagesFolder().LimparDepoisDeInstalarComSucesso();
                        
                        this.Dispatcher.Invoke(() => MessageBox.Show(this, "Pacotes instalados com sucesso", this.Title,
                                MessageBoxButton.OK,
                                MessageBoxImage.Information)
                        );
                    }
                }
                catch (Exception ex)
                {
                    // The exception is handled here, so args.Error in RunWorkerCompleted only sees
                    // exceptions raised outside this try, such as from LoadPackages.
                    log.Error(ObterStackTraceCompleta.Obter(ex));

                    var mensagem = $"Falha ao instalar.\n\n{ex.Message}"; 
                    
                    Dispatcher.Invoke(() => MessageBox.Show(this, mensagem, this.Title,
                            MessageBoxButton.OK,
                            MessageBoxImage.Error)
                    );
                    
                    // Reloading refreshes the list and each package's installed state after a
                    // partial install.
                    this.LoadPackages();
                }
            };

            bw.RunWorkerCompleted += (el, args) =>
            {
                if (args.Error != null)
                {
                    log.Error("Erro ao instalar dependências\n" + ObterStackTraceCompleta.Obter(args.Error));

                    MessageBox.Show("Erro ao verificar requisitos. Um log sobre o erro foi gerado", "Erro", MessageBoxButton.OK,
                        MessageBoxImage.Error);

                    Application.Current.Shutdown();
                }

                // The button is enabled again only if some package is still not installed.
                this.button.IsEnabled = Packages.Any(p => !p.IsInstalled);
            };

            bw.RunWorkerAsync();
        }

        private void ButtonStatus_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            // Each row's status button has the bound Package as its DataContext. Its Fail text is
            // shown only when it is not empty.
            var package = button.DataContext as Package;

            if (String.IsNullOrEmpty(package.Fail)) return;

            MessageBox.Show(package.Fail);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadPackages();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Environment.Exit ends the whole process, including any background worker still
            // running.
            Environment.Exit(0);
        }
    }
}
