/*
 * Reads prerequisites from requisites.json beside the executable, checks each one on a
 * BackgroundWorker, and lets the user go on to the Install window only when every one is Checked.
 * An empty or null list skips straight to Install. Each row has a button that shows why a
 * requisite failed and a retry button that checks that requisite again. The main button's enabled
 * state is worked out again from all requisites after each check.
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
using GalraRo.Core.Logging;
using GalraRo.Instalador.Entities.Requisites;
using GalraRo.Instalador.Utils;
using Newtonsoft.Json;

namespace GalraRo.Instalador
{
    public partial class RequisitesWindow
    {
        public ObservableCollection<Requisite> Requisites { get; set; }

        public RequisitesWindow()
        {
            InitializeComponent();
            this.lblVersao.Content = ObterVersaoAssembly.ObterSomentePrincipalESecundaria();
        }

        private void LoadRequisites()
        {
            var log = new LogMU(new[] { "Requisites.xaml", "LoadRequisites" }, false, true);
            
            var assemblyPath = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
            var packageFilePath = Path.Combine(Path.GetDirectoryName(assemblyPath), @"requisites.json");

            // Without the file the method returns before binding anything, so the list stays
            // empty.
            if (!File.Exists(packageFilePath))
            {
                MessageBox.Show(this, "Arquivo " + packageFilePath + " não encontrado");
                return;
            }

            var fileContent = File.ReadAllText(packageFilePath);
            var requisites =
                JsonConvert.DeserializeObject<List<Requisite>>(fileContent, new RequisiteJsonConverter());

            // When there is nothing to check, this window is skipped and Install opens at once.
            if (requisites == null || !requisites.Any())
            {
                GotoInstall();
                return;
            }

            Requisites = new ObservableCollection<Requisite>(requisites);
            
            listBox.ItemsSource = Requisites;
            
            var bw = new BackgroundWorker();

            bw.DoWork += (o, args) =>
            {
                log.Info("Verificando requisitos...");
                
                // Each Check runs on the worker thread, with a log line before and after it, so
                // the log shows which requisite was being checked when a failure happened.
                foreach (var requisite in requisites)
                {
                    log.Info("Verificando requisito " + requisite.Description);
                    
                    requisite.Check();

                    log.Info("Requisito " + requisite.Description + " verificado");
                }

                return;
            };

            bw.RunWorkerCompleted += (sender, args) =>
            {
                if (args.Error != null)
                {
                    log.Error("Erro ao verificar requisitos. " + args.Error.Message + " " + args.Error.StackTrace);
                    MessageBox.Show("Erro ao verificar requisitos. Um log sobre o erro foi gerado", "Erro", MessageBoxButton.OK,
                        MessageBoxImage.Error);

                    Application.Current.Shutdown();
                }

                // Proceeding is allowed only when every requisite reports Checked.
                button.IsEnabled = Requisites.All(p => p.Checked);
            };

            bw.RunWorkerAsync();
            
            // This runs right after the worker starts, so it reflects the Checked values held
            // before the checks finish; the completion handler sets it again.
            button.IsEnabled = Requisites.All(p => p.Checked);
        }

        private void GotoInstall()
        {
            // Install is created without a software list, so no package is filtered out by UsedBy.
            var window = new Install();
            window.Show();

            this.Close();
        }

        /**
         * Eventos
         */

        private void button_Click(object sender, RoutedEventArgs e)
        {
            // This guard repeats the enabled-state rule in case the button is clicked while a
            // requisite is still unresolved.
            if (Requisites.Any(p => !p.Checked))
            {
                MessageBox.Show(this, "Existem pré-requisitos não resolvidos");
                return;
            }

            GotoInstall();
        }

        private void ButtonRequisite_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var requisite = button.DataContext as Requisite;

            if (String.IsNullOrEmpty(requisite.FailDescription)) return;

            MessageBox.Show(requisite.FailDescription);
        }

        private void ButtonTentarNovamente_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var requisite = button.DataContext as Requisite;
            
            var bw = new BackgroundWorker();

            // Only the clicked requisite is checked again; the button state is then worked out
            // from all requisites.
            bw.DoWork += (o, args) => { requisite.Check();};

            bw.RunWorkerCompleted += (s, args) =>
            {
                this.button.IsEnabled = Requisites.All(p => p.Checked);
            };

            bw.RunWorkerAsync();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadRequisites();
        }
    }
}
