using System.Windows.Controls;

namespace SelsaTro.Views
{
    /// <summary>
    /// Interaction logic for AguardePage.xaml
    /// </summary>
    public partial class AguardePage : Page
    {
        /// <summary>
        /// Waiting screen used during blocking operations.
        /// </summary>
        public AguardePage()
        {
            InitializeComponent();
        }
    }
}
