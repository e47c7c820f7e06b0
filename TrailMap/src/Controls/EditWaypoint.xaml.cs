/*
 * A waypoint dialog. OK and Cancel close it by setting DialogResult to true or false, which the
 * caller reads once the ChildWindow closes.
 */
using System.Windows;
using System.Windows.Controls;

namespace TrailMap.Controls
{
    public partial class EditWaypoint : ChildWindow
    {
        public EditWaypoint()
        {
            InitializeComponent();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {            
            this.DialogResult = false;
        }
    }
}
