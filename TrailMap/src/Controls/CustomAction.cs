/*
 * Declares CustomAction, where None is zero and so the default, followed by Area and Zoom.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace TrailMap.Controls
{
    public enum CustomAction { None = 0, Area, Zoom }
}
