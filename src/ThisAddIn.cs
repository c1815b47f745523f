using Microsoft.Office.Interop.PowerPoint;
using Office = Microsoft.Office.Core;

namespace BelriRix
{
    // The add-in as PowerPoint loads it: PowerPoint starts it with its Application and asks it for its ribbon.
    public class ThisAddIn
    {
        public Application Application { get; }

        public ThisAddIn(Application application)
        {
            Application = application;
            Globals.ThisAddIn = this;
        }

        public Office.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return new MyRibbon();
        }
    }

    internal static class Globals
    {
        public static ThisAddIn ThisAddIn { get; set; }
    }
}
