// Stands in for AutoCAD's ribbon (Autodesk.AutoCAD.Ribbon and Autodesk.Windows): plain objects and
// lists. Images and orientation are typed object, so no WPF type is needed to load these classes.
using System.Collections.Generic;
using System.Windows.Input;

namespace Autodesk.AutoCAD.Ribbon
{
    using Autodesk.Windows;

    public static class RibbonServices
    {
        /// <summary>Null until the host has made the ribbon.</summary>
        public static RibbonPaletteSet RibbonPaletteSet { get; set; }
    }

    public class RibbonPaletteSet
    {
        public RibbonControl RibbonControl { get; } = new RibbonControl();
    }
}

namespace Autodesk.Windows
{
    public class RibbonControl
    {
        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();
    }

    public class RibbonTab
    {
        public string Title { get; set; }
        public string Id { get; set; }
        public List<RibbonPanel> Panels { get; } = new List<RibbonPanel>();
        public bool IsActive { get; set; }
    }

    public class RibbonPanel
    {
        public RibbonPanelSource Source { get; set; }
    }

    public class RibbonPanelSource
    {
        public string Title { get; set; }
        /// <summary>
        /// Items holds only RibbonButton here, whereas the library's panel source holds any ribbon
        /// item.
        /// </summary>
        public List<RibbonButton> Items { get; } = new List<RibbonButton>();
    }

    public enum RibbonItemSize
    {
        /// <summary>
        /// Only Large exists here, whereas the library's RibbonItemSize also has Standard.
        /// </summary>
        Large
    }

    public class RibbonButton
    {
        public string Text { get; set; }
        public object ToolTip { get; set; }
        public bool ShowToolTipOnDisabled { get; set; }
        public bool IsToolTipEnabled { get; set; }
        public RibbonItemSize Size { get; set; }
        public object LargeImage { get; set; }
        public object Image { get; set; }
        public object Orientation { get; set; }
        public bool ShowText { get; set; }
        public bool ShowImage { get; set; }
        public object CommandParameter { get; set; }
        public ICommand CommandHandler { get; set; }
    }

    public class RibbonTextBox
    {
        public string TextValue { get; set; }
    }
}
