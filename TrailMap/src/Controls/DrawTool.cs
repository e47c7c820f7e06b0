using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using Microsoft.Maps.MapControl;
using TrailMap.Utils;
using GpxToolsLib;

namespace TrailMap.Controls
{
    public partial class DrawTool 
    {
    
    }
}
