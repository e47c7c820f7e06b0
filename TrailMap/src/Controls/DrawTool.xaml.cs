/*
 * Maps the selected index of trackButtons to a DrawToolSelection. It refuses the track-drawing
 * modes unless the main page's DrawTrackCtrl has a track being edited. InitializeDrawTool must
 * supply the MainPage before any selection change, because the selection handler dereferences
 * m_mainPage.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace TrailMap.Controls
{
    /// <summary>
    /// The member order matches the button indexes 0 to 3 that CurrentSelection reads.
    /// </summary>
    public enum DrawToolSelection
    {
        Hand,
        Waypoint,
        DrawTrackAtBegin,
        DrawTrackAtEnd,
    }

    public partial class DrawTool : UserControl
    {

        private MainPage m_mainPage = null;
        public DrawTool()
        {
            InitializeComponent();
        }

        public void InitializeDrawTool( MainPage mainPage )
        {
            m_mainPage = mainPage;
        }

        public DrawToolSelection CurrentSelection
        {
            get
            {
                // Any index outside 0 to 3, such as -1 when nothing is selected, falls back to
                // Hand.
                DrawToolSelection option = DrawToolSelection.Hand;
                switch (trackButtons.SelectedIndex)
                {
                    case 0: option = DrawToolSelection.Hand; break;
                    case 1: option = DrawToolSelection.Waypoint; break;
                    case 2: option = DrawToolSelection.DrawTrackAtBegin; break;
                    case 3: option = DrawToolSelection.DrawTrackAtEnd; break;
                }
                return option;
            }
        }

        private void trackButtons_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (m_mainPage.DrawTrackCtrl.CurrentEditTrack == null)
            {
                switch (trackButtons.SelectedIndex)
                {
                    // only Hand and Waypoint button can select event without track edit
                    case 2:
                    case 3:
                        MessageBox.Show("this feature works on only in edit mode", "Error", MessageBoxButton.OK);
                        // Resetting to index 0 raises SelectionChanged again, and that call passes
                        // because index 0 is not a drawing mode.
                        trackButtons.SelectedIndex = 0;
                        break;

                }
            }
        }
    }
}
