/*
 * Code-behind for a WPF user control that adds no behavior beyond loading its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace BurningStudioCompact
{
    /// <summary>
    /// Interaction logic for CircularProgressBar.xaml
    /// </summary>
    public partial class CircularProgressBar : UserControl
    {
        public CircularProgressBar()
        {
            // Builds the XAML-defined element tree; any named elements stay null until this call
            // runs.
            InitializeComponent();
        }
    }
}
