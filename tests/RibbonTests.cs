using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.Windows;
using Xunit;

// The tests share the stand-in's static state: the ribbon palette set, Idle's handlers and the
// command line's input.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AllaVio.Tests
{
    public class RibbonTests
    {
        [Fact]
        public void ClickQueuesTheButtonsCommandOnTheActiveDocument()
        {
            var input = Application.DocumentManager.MdiActiveDocument.Input;
            // The queue is static, so commands left by earlier tests are cleared first.
            input.Clear();

            // The trailing space is asserted verbatim, so the handler must queue the parameter
            // unchanged.
            new AdskCommandHandler().Execute(new RibbonButton { CommandParameter = "S2R " });

            Assert.Equal(new[] { "S2R " }, input.ToArray());
        }

        [Fact]
        public void InitializeAddsTheTabOnTheFirstIdleAfterTheRibbonExists()
        {
            RibbonServices.RibbonPaletteSet = null;
            var app = new AgiRibbonApplication();
            app.Initialize();
            try
            {
                // With no palette set yet, this Idle must neither add a tab nor throw.
                Application.RaiseIdle();

                RibbonServices.RibbonPaletteSet = new RibbonPaletteSet();
                var tabs = RibbonServices.RibbonPaletteSet.RibbonControl.Tabs;
                // Under Mono, building the panels then fails for want of WPF.
                Record.Exception(() => Application.RaiseIdle());
                // Single also proves that the first Idle added nothing.
                Assert.Equal("AGI_BOX_ID", Assert.Single(tabs).Id);
            }
            finally
            {
                // This unhooks the handler so that Idle raised by later tests does not run
                // addMyRibbon again.
                Application.Idle -= app.addMyRibbon;
            }
        }

        [Fact]
        public void RemoveMyRibbonRemovesOnlyThePluginsTab()
        {
            RibbonServices.RibbonPaletteSet = new RibbonPaletteSet();
            var tabs = RibbonServices.RibbonPaletteSet.RibbonControl.Tabs;
            tabs.Add(new RibbonTab { Id = "OTHER" });
            tabs.Add(new RibbonTab { Id = "AGI_BOX_ID" });

            new AgiRibbonApplication().removeRibbon();

            Assert.Equal("OTHER", Assert.Single(tabs).Id);
        }

        [Fact]
        public void RemoveMyRibbonWithoutRibbonDoesNothing()
        {
            RibbonServices.RibbonPaletteSet = null;

            new AgiRibbonApplication().removeRibbon();
        }
    }
}
