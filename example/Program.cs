// Plays PowerPoint's part: shows a slide with three shapes selected, starts the add-in, reads its
// ribbon and clicks each button as Office does.
using System;
using System.Linq;
using System.Xml.Linq;
using BelriRix;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

/// <summary>
/// Each onAction handler is invoked with one IRibbonControl, and an empty instance is enough to
/// fill that argument.
/// </summary>
class Control : IRibbonControl { }

static class Program
{
    static void Main()
    {
        // The window is attached first, since ActiveWindow's getter throws until one is set.
        var application = new Application { ActiveWindow = new DocumentWindow() };
        var slide = new Slide();
        application.ActiveWindow.View.Slide = slide;
        // Three 50-point boxes, named TextBox 1 to 3 by the shape counter, placed out of vertical
        // order.
        slide.Shapes.AddTextbox(MsoTextOrientation.msoTextOrientationHorizontal, 200, 300, 50, 50);
        slide.Shapes.AddTextbox(MsoTextOrientation.msoTextOrientationHorizontal, 0, 100, 50, 50);
        slide.Shapes.AddTextbox(MsoTextOrientation.msoTextOrientationHorizontal, 100, 200, 50, 50);
        application.ActiveWindow.Selection.ShapeRange = slide.Shapes.Range(slide.Shapes.Select(s => (object)s.Name).ToArray());

        var ribbon = new ThisAddIn(application).CreateRibbonExtensibilityObject();
        string xml = ribbon.GetCustomUI("Microsoft.PowerPoint.Presentation");
        Console.WriteLine(xml);
        // Only button elements in the 2009/07 customUI namespace are clicked, in document order.
        foreach (var button in XDocument.Parse(xml).Descendants(XName.Get("button", "http://schemas.microsoft.com/office/2009/07/customui")))
        {
            string action = (string)button.Attribute("onAction");
            Console.WriteLine("Click: " + action);
            // The handler is looked up by name alone and called with a new Control; the shapes are
            // then listed, including any group that took their place.
            ribbon.GetType().GetMethod(action).Invoke(ribbon, new object[] { new Control() });
            foreach (var shape in slide.Shapes)
            {
                Console.WriteLine($"  {shape.Name}: Left {shape.Left}, Top {shape.Top}, Width {shape.Width}, Height {shape.Height}");
            }
        }
    }
}
