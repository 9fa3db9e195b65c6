/*
 * A precondition shown to the user: Check runs its actions in order, passes as soon as one
 * succeeds, and collects the fail descriptions of the ones that failed before it. Status, Checked,
 * IsProcessing and Executed change through private setters that raise PropertyChanged, so a bound
 * view follows the progress. Setting the public properties directly raises nothing.
 */
using GalraRo.Instalador.Annotations;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace GalraRo.Instalador.Entities.Requisites
{
    public class Requisite : INotifyPropertyChanged
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public bool Checked { get; set; }

        public string Status { get; set; }

        public bool IsProcessing { get; set; }

        private StringBuilder _failDescriptions = new StringBuilder();

        public bool Executed { get; set; }

        public string FailDescription => _failDescriptions.ToString();

        [JsonConverter(typeof (RequisiteActionJsonConverter))]
        public IList<RequisiteAction> Actions { get; set; }

        private void SetIsProcessing(bool processing)
        {
            IsProcessing = processing;
            OnPropertyChanged("IsProcessing");
        }

        private void SetChecked(bool chk)
        {
            Checked = chk;
            OnPropertyChanged("Checked");
        }

        private void SetStatus(string status)
        {
            Status = status;
            OnPropertyChanged("Status");
        }

        private void SetExecuted(bool executed)
        {
            Executed = executed;
            OnPropertyChanged("Executed");
        }

        public void Check()
        {
            ClearFails();

            // With no actions it returns at once, leaving Status, Checked and Executed as they
            // were.
            if (Actions == null || Actions.Any() == false)
                return;

            SetIsProcessing(true);

            SetStatus($"Verificando");

            // Turns true on the first passing action; e.g. actions that fail, pass, fail give OK
            // with only the first failure recorded.
            bool passingAllActions = false;

            foreach (var action in Actions)
            {
                if (action.Check())
                {
                    passingAllActions = true;
                    break;
                }

                AppendFail(action.FailDescription);
            }

            if (passingAllActions == false)
            {
                // Executed becomes true on failure too, so it only tells that a check ran, while
                // Checked tells whether it passed.
                SetStatus($"Falha");
                SetChecked(false);
                SetIsProcessing(false);
                SetExecuted(true);
                return;
            }

            SetStatus("OK");
            SetChecked(true);
            SetIsProcessing(false);
            SetExecuted(true);
        }

        /// <summary>
        /// Constroi uma string contendo toda as mensagens falhas
        /// </summary>
        /// <param name="message"></param>
        public void AppendFail(string message)
        {
            // Each message takes its own line; a null message adds just a line break.
            _failDescriptions.AppendLine(message);
        }

        public void ClearFails()
        {
            _failDescriptions.Clear();
        }


        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // With CallerMemberName, a call without an argument would send the caller's name, so
            // the setters above pass the property name explicitly.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
