/*
 * Builds and shows a small modal, topmost alert window in code, with a message and an optional
 * clickable link. It can also run a callback once the window closes.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace SelsaTro.Views
{
    public class MessageBoxComLink
    {

        public void Show(string texto, string link = null, string textoLink = null, Action onClose = null)
        {
            Window customMenssageBox = new Window()
            {
                Width = 300,
                Height = 300,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                ResizeMode = ResizeMode.NoResize,
                Title = "Alerta",
                WindowStyle = WindowStyle.ToolWindow,
                ShowInTaskbar = false,
                Topmost = true
            };

            var stackPanel = new StackPanel() { Margin = new Thickness(10), HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
            var textBlockMsg = new TextBlock() { Text = texto, HorizontalAlignment = HorizontalAlignment.Center, TextWrapping = TextWrapping.Wrap };
            stackPanel.Children.Add(textBlockMsg);

            if (!string.IsNullOrEmpty(link))
            {
                // new Uri(string) requires an absolute address and throws for a relative or
                // malformed link.
                var hyperlink = new Hyperlink() { NavigateUri = new Uri(link), TargetName = "_blank", Foreground = Brushes.Blue, TextDecorations = null };
                // A Hyperlink outside a navigation host does not open anything by itself, so this
                // handler hands the address to Process.Start.
                hyperlink.RequestNavigate += (s, e) => { Process.Start(e.Uri.ToString()); };

                var textBlockLink = new TextBlock() { TextWrapping = TextWrapping.Wrap };
                textBlockLink.Inlines.Add(hyperlink);
                // The link shows textoLink when it is given and the raw address otherwise.
                hyperlink.Inlines.Add(!string.IsNullOrEmpty(textoLink) ? textoLink : link);
                stackPanel.Children.Add(textBlockLink);
            }

            customMenssageBox.Content = stackPanel;

            if (onClose != null)
            {
                // The handler is attached before ShowDialog so that it is in place when the user
                // closes the window.
                customMenssageBox.Closed += (s, e) => { onClose(); };
            }
            // ShowDialog blocks until the window closes, so Show returns only after onClose has
            // run.
            customMenssageBox.ShowDialog();
        }
    }
}
