/*
 * Adds a custom tab with two panels of large buttons to the AutoCAD ribbon and routes button
 * clicks to the command line. Initialize subscribes to the application's Idle event and loads two
 * native libraries. Each Idle pass calls addMyRibbon, which waits until the ribbon palette set
 * exists, builds the tab through addPanel1 and addPanel2, and then sets a static flag so that
 * later passes return at once. Each button stores a command string in CommandParameter and uses an
 * AdskCommandHandler, whose Execute sends that string to the active document. The removeMyRibbon
 * command finds the tab by its identifier and removes it.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.Windows;
using System.Drawing;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Windows.Input;
using AllaVio.Properties;
using System.Windows.Controls;

#endregion

namespace AllaVio
{
    public class AgiRibbonApplication : IExtensionApplication
    {
        /// <summary>
        /// Identifier given to the created tab; removeRibbon matches tabs against this same
        /// constant, so changing it changes both.
        /// </summary>
        private const string AGI_TAB_ID = "AGI_BOX_ID";
        /// <summary>
        /// Static, so it is shared across instances; it is set only after the tab is built, which
        /// stops later Idle passes from adding a duplicate tab.
        /// </summary>
        private static bool bLoad = false;

        /// <summary>
        /// Win32 import that loads a native library into the process by path.
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern IntPtr LoadLibrary(string path);
        

        /// <summary>
        /// Nothing is torn down here; the tab stays until removeMyRibbon runs.
        /// </summary>
        public void Terminate()
        {
        }

        public void Initialize()
        {
            // The ribbon may not exist yet when the extension initializes, so building is deferred
            // to Idle, where addMyRibbon retries until it can proceed.
            Autodesk.AutoCAD.ApplicationServices.Application.Idle += addMyRibbon;
            // Both libraries are loaded from fixed bundle paths, and the returned handles are
            // discarded.
            LoadLibrary("C:/ProgramData/Autodesk/ApplicationPlugins/MimeRa.bundle/Contents/Windows/CAD2010~2012_x64/agi_s_3_2008.dll");
            LoadLibrary("C:/ProgramData/Autodesk/ApplicationPlugins/MimeRa.bundle/Contents/Windows/CAD2010~2012_x64/agi_s_2_2008.dll");
            
        }


        public void addMyRibbon(object sender, EventArgs e)
        {
            // Idle keeps firing and this handler stays attached, so this flag is what limits the
            // build to one run.
            if(bLoad)
            {
                return;
            }
            // Null until AutoCAD has created the ribbon; returning without setting bLoad makes the
            // next Idle pass try again.
            if (RibbonServices.RibbonPaletteSet == null)
            {
                return;
            }

            RibbonControl ribCtrl = RibbonServices.RibbonPaletteSet.RibbonControl;
            RibbonTab ribTab = new RibbonTab();
            ribTab.Title = "AGI 模盒";
            ribTab.Id = AGI_TAB_ID;
            ribCtrl.Tabs.Add(ribTab);

            addPanel1(ribTab);
            addPanel2(ribTab);

            // Selects the new tab so it is shown; bLoad is set last, after the tab and both panels
            // exist.
            ribTab.IsActive = true;
            bLoad = true;
        }
        /// <summary>
        /// Builds the first panel from four large vertical buttons that differ only in text,
        /// tooltip, icon pair and command string.
        /// </summary>
        void addPanel1(RibbonTab ribTab)
        {
            RibbonPanelSource spnlSrc = new RibbonPanelSource();
            spnlSrc.Title = "自动翻模";
            RibbonPanel pnl = new RibbonPanel();
            // The panel renders its items from this source, so buttons are added to spnlSrc.Items
            // rather than to the panel itself.
            pnl.Source = spnlSrc;
            ribTab.Panels.Add(pnl);

            ///////////////////////////
            RibbonButton button1 = new RibbonButton();
            button1.Text = "建筑翻模";
            button1.ToolTip = "对二维建筑模型的图线、文本、块引用等进行分类，导出中间文件，在Revit中转为三维建筑模型";
            button1.ShowToolTipOnDisabled = true;
            button1.IsToolTipEnabled = true;

            button1.Size = RibbonItemSize.Large;

            button1.LargeImage = LoadImage(Resources.ZCmdArchitecture_32);//设置按钮的大图标
            button1.Image = LoadImage(Resources.ZCmdArchitecture_16);//设置按钮的小图标
            button1.Orientation = System.Windows.Controls.Orientation.Vertical;
            button1.ShowText = true;
            button1.ShowImage = true;

            // The trailing space acts as Enter when the string reaches the command line, so the
            // command starts without further typing.
            button1.CommandParameter = "A2R ";
            // Execute casts its parameter to RibbonButton and reads CommandParameter from it, so
            // this string is what actually runs.
            button1.CommandHandler = new AdskCommandHandler();//设置按钮的命令和命令类

            RibbonButton button2 = new RibbonButton();
            button2.Text = "结构翻模";
            button2.ToolTip = "对二维结构模型的图线、文本、块引用等进行分类，导出中间文件，在Revit中转为三维结构模型";
            button2.ShowToolTipOnDisabled = true;
            button2.IsToolTipEnabled = true;
            button2.Size = RibbonItemSize.Large;
            button2.LargeImage = LoadImage(Resources.ZCmdStruct_32);//设置按钮的大图标
            button2.Image = LoadImage(Resources.ZCmdStruct_16);//设置按钮的小图标
            button2.Orientation = System.Windows.Controls.Orientation.Vertical;
            button2.ShowText = true;
            button2.ShowImage = true;
            button2.CommandParameter = "S2R ";
            button2.CommandHandler = new AdskCommandHandler();//设置按钮的命令和命令类

            RibbonButton button3 = new RibbonButton();
            button3.Text = "机电翻模";
            button3.ToolTip = "对二维机电模型的图线、文本、块引用等进行分类，导出中间文件，在Revit中转为三维机电模型";
            button3.ShowToolTipOnDisabled = true;
            button3.IsToolTipEnabled = true;
            button3.Size = RibbonItemSize.Large;
            button3.LargeImage = LoadImage(Resources.ZCmdMep_32);//设置按钮的大图标
            button3.Image = LoadImage(Resources.ZCmdMep_16);//设置按钮的小图标
            button3.Orientation = System.Windows.Controls.Orientation.Vertical;
            button3.ShowText = true;
            button3.ShowImage = true;
            button3.CommandParameter = "M2R ";
            button3.CommandHandler = new AdskCommandHandler();//设置按钮的命令和命令类

            RibbonButton button4 = new RibbonButton();
            button4.Text = "取消隐藏";
            button4.ToolTip = "取消对所有拾取对象的隐藏";
            button4.ShowToolTipOnDisabled = true;
            button4.IsToolTipEnabled = true;
            button4.Size = RibbonItemSize.Large;
            button4.LargeImage = LoadImage(Resources.ZCmdShow_32);//设置按钮的大图标
            button4.Image = LoadImage(Resources.ZCmdShow_16);//设置按钮的小图标
            button4.Orientation = System.Windows.Controls.Orientation.Vertical;
            button4.ShowText = true;
            button4.ShowImage = true;
            button4.CommandParameter = "SHOW ";
            button4.CommandHandler = new AdskCommandHandler();//设置按钮的命令和命令类
            // The order of adding sets the order the buttons appear in the panel.
            spnlSrc.Items.Add(button1);
            spnlSrc.Items.Add(button2);
            spnlSrc.Items.Add(button3);
            spnlSrc.Items.Add(button4);
            ///////////////////////////
        }
        /// <summary>
        /// Builds the help panel with a single button that sends "AGI ".
        /// </summary>
        void addPanel2(RibbonTab ribTab)
        {
            RibbonPanelSource spnlSrc = new RibbonPanelSource();
            spnlSrc.Title = "帮助";
            RibbonPanel pnl = new RibbonPanel();
            pnl.Source = spnlSrc;
            ribTab.Panels.Add(pnl);

            ///////////////////////////
            RibbonButton button1 = new RibbonButton();
            button1.Text = "关于";
            button1.ToolTip = "对AGI 模盒版本介绍";
            button1.ShowToolTipOnDisabled = true;
            button1.IsToolTipEnabled = true;
            button1.Size = RibbonItemSize.Large;
            button1.LargeImage = LoadImage(Resources.ZCmdAbout_32);//设置按钮的大图标
            button1.Image = LoadImage(Resources.ZCmdAbout_16);//设置按钮的小图标
            button1.Orientation = System.Windows.Controls.Orientation.Vertical;
            button1.ShowText = true;
            button1.ShowImage = true;
            button1.CommandParameter = "AGI ";
            button1.CommandHandler = new AdskCommandHandler();//设置按钮的命令和命令类

            spnlSrc.Items.Add(button1);
            ///////////////////////////
        }
        /// <summary>
        /// Ribbon image properties take WPF images, so each resource bitmap is encoded as PNG into
        /// a memory stream and that stream becomes the BitmapImage source.
        /// </summary>
        BitmapImage LoadImage(System.Drawing.Bitmap bitmap)
        {
            MemoryStream stream = new MemoryStream();
            bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);

            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = stream;
            image.EndInit();
            return image;
        }

        /// <summary>
        /// Registered as a command that can be typed at the AutoCAD prompt; it does nothing when
        /// the ribbon is absent.
        /// </summary>
        [CommandMethod("removeMyRibbon")]
        public void removeRibbon()
        {
            if (RibbonServices.RibbonPaletteSet == null)
            {
                return;
            }
            RibbonControl ribCtrl = RibbonServices.RibbonPaletteSet.RibbonControl;
            for (int i = 0; i < ribCtrl.Tabs.Count; i++)
            {
                // Tabs are matched by Id, not by title; the break after the first match stops the
                // loop before the removal can shift later indexes.
                if (AGI_TAB_ID.Equals(ribCtrl.Tabs[i].Id))
                {
                    // bLoad stays true after removal, so Idle does not add the tab again in this
                    // session.
                    ribCtrl.Tabs.Remove(ribCtrl.Tabs[i]);
                    break;
                }
            }
        }
    }

    #region CommandHandler

    /// <summary>
    /// Implementation of ICommand interface to handle button command
    /// </summary>
    public class AdskCommandHandler : ICommand
    {
        #region ICommand Members

        /// <summary>
        /// Returns whether a command can be executed.
        /// </summary>
        /// <param name="parameter">parameter of CommandHandler</param>
        /// <returns>True</returns>
        public bool CanExecute(object parameter)
        {
            // Always true, so this handler never disables a button.
            return true;
        }

        /// <summary>
        /// Occurs when the ability of the command to execute changes.
        /// </summary>
        /// <remarks>This is left to empty, not being used in this application.</remarks>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Executes a command based on command parameter.
        /// </summary>
        /// <param name="parameter">parameter of CommandHandler</param>
        public void Execute(object parameter)
        {
            // A clicked button's string is sent to the active document's command line; the
            // arguments activate that document and echo the string.
            RibbonButton rb = parameter as RibbonButton;
            if (rb != null)
            {
                Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.SendStringToExecute(
                    rb.CommandParameter as string, true, false, true);
            }

            // A text box instead shows its text in a message box; a parameter of any other type
            // does nothing.
            RibbonTextBox rtb = parameter as RibbonTextBox;
            if (rtb != null)
            {
                System.Windows.Forms.MessageBox.Show(rtb.TextValue);
            }
        }
        #endregion
    }
    #endregion
}
