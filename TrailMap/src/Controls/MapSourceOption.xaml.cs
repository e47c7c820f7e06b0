/*
 * WPF user control whose visual content is defined in companion XAML markup.
 */
using System.Windows.Controls;

namespace TrailMap.Controls {

    public partial class MapSourceOption : UserControl {

        public MapSourceOption() {
            // Builds the XAML-declared elements; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
