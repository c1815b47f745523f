/*
 * Drives the ribbon handlers on a slide and checks the shapes they leave and the message boxes
 * they raise. xUnit makes a new instance for each test, so every test starts with an open window
 * showing an empty slide and a new ribbon whose add-in is stored in Globals. A test adds 50-point
 * boxes, selects them by name, sets ToolVisible and calls a handler through Click, which returns
 * the shape made and keeps each dialog caption in order.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using BelriRix;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using Xunit;

// One class, so the tests run one at a time: Globals.ThisAddIn is static.
public class RibbonTests
{
    const string Lid = "鍋蓋挿入", Rules = "オブジェクト間に罫線を挿入";
    readonly Microsoft.Office.Interop.PowerPoint.Application application = new Microsoft.Office.Interop.PowerPoint.Application { ActiveWindow = new DocumentWindow() };
    readonly Slide slide = new Slide();
    readonly MyRibbon ribbon;
    readonly List<string> captions = new List<string>();

    public RibbonTests()
    {
        application.ActiveWindow.View.Slide = slide;
        ribbon = (MyRibbon)new ThisAddIn(application).CreateRibbonExtensibilityObject();
    }

    // Clicks a button as Office does, closing each message box it shows and keeping its caption.
    Shape Click(string action)
    {
        // A WinForms Timer ticks only while messages are pumped, as in a message box's modal loop;
        // disposing it after the handler returns stops it.
        using (var timer = new Timer { Interval = 100, Enabled = true })
        {
            timer.Tick += (s, e) =>
            {
                foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
                {
                    captions.Add(form.Text);
                    form.Close();
                }
            };
            // Picks the overload taking one IRibbonControl and passes null for it; a handler that
            // returns nothing or null gives null.
            return (Shape)typeof(MyRibbon).GetMethod(action, new[] { typeof(IRibbonControl) }).Invoke(ribbon, new object[] { null });
        }
    }

    void Select(params Shape[] shapes) =>
        application.ActiveWindow.Selection.ShapeRange = slide.Shapes.Range(shapes.Select(s => (object)s.Name).ToArray());

    Shape Box(float left, float top) => slide.Shapes.AddTextbox(MsoTextOrientation.msoTextOrientationHorizontal, left, top, 50, 50);

    static string Bounds(Shape s) => string.Join(" ", new[] { s.Left, s.Top, s.Width, s.Height }.Select(v => v.ToString("0.##")));

    static object[] Style(Shape s) => new object[] { s.Line.ForeColor.RGB, s.Line.Weight, s.Line.DashStyle, s.Line.BeginArrowheadStyle, s.Line.EndArrowheadStyle };

    [Fact]
    public void RibbonButtonsCallCommandsThatRefuseWithoutLicence()
    {
        // ToolVisible is left unset, so both buttons must show the same caption, return no shape
        // and add none.
        Select(Box(0, 100), Box(100, 200));
        var actions = XDocument.Parse(ribbon.GetCustomUI("Microsoft.PowerPoint.Presentation")).Descendants().Select(e => (string)e.Attribute("onAction")).Where(a => a != null);
        Assert.Equal(new[] { Lid, Rules }, actions);
        Assert.All(actions, a => Assert.Null(Click(a)));
        Assert.Equal(new[] { "SPTツール", "SPTツール" }, captions);
        Assert.Equal(2, slide.Shapes.Count());
    }

    [Fact]
    public void LidPutsLabelCentredOnFiveCentimetreLine()
    {
        ribbon.ToolVisible = true;
        var group = Click(Lid);
        Shape label = group.GroupItems[1], line = group.GroupItems[2];
        var text = label.TextFrame.TextRange;
        Assert.Equal(new[] { group }, slide.Shapes);
        Assert.Equal(new object[] { "XXX", 16f, Color.Black.ToArgb(), PpParagraphAlignment.ppAlignCenter, MsoVerticalAnchor.msoAnchorBottom, 1f, MsoTriState.msoFalse },
            new object[] { text.Text, text.Font.Size, text.Font.Color.RGB, text.ParagraphFormat.Alignment, label.TextFrame.VerticalAnchor, label.Fill.Transparency, label.Line.Visible });
        // default(MsoLineDashStyle) matches no member, so the line's dash style must never be set.
        Assert.Equal(new object[] { Color.Black.ToArgb(), 0.5f, default(MsoLineDashStyle), MsoArrowheadStyle.msoArrowheadNone, MsoArrowheadStyle.msoArrowheadNone }, Style(line));
        // 141.73 is five centimetres in points (5 / 2.54 × 72 ≈ 141.732); the group spans exactly
        // its two items, so all three share one box.
        Assert.All(new[] { label, line, group }, s => Assert.Equal("-100 100 141.73 0", Bounds(s)));
    }

    [Fact]
    public void LidWithoutSlideWarns()
    {
        ribbon.ToolVisible = true;
        application.ActiveWindow = null;
        Assert.Null(Click(Lid));
        Assert.Equal(new[] { "警告" }, captions);
    }

    [Fact]
    public void RulesRunTopToBottomBetweenSelectedShapes()
    {
        ribbon.ToolVisible = true;
        Select(Box(200, 300), Box(0, 100), Box(100, 200));
        var group = Click(Rules);
        var lines = new[] { group.GroupItems[1], group.GroupItems[2] };
        // Sorted by top the boxes are (0,100), (100,200), (200,300); each line lies midway between
        // a box's bottom and the next top (175, 275) and runs from its right edge to the next left
        // edge (50 to 100, 150 to 200).
        Assert.Equal("50 175 150 100", Bounds(group));
        Assert.Equal(new[] { "50 175 50 0", "150 275 50 0" }, lines.Select(Bounds));
        Assert.All(lines, l => Assert.Equal(new object[] { Color.Gray.ToArgb(), 0.5f, MsoLineDashStyle.msoLineDash, MsoArrowheadStyle.msoArrowheadNone, MsoArrowheadStyle.msoArrowheadNone }, Style(l)));
    }

    [Fact]
    public void RulesBetweenTwoShapesIsOneLine()
    {
        ribbon.ToolVisible = true;
        // Selected in reverse order, yet the line matches the first of the three-box case, and no
        // group is made.
        Select(Box(100, 200), Box(0, 100));
        var line = Click(Rules);
        Assert.Null(line.GroupItems);
        Assert.Equal("50 175 50 0", Bounds(line));
    }

    [Fact]
    public void RulesRefuseTooFewOrLevelShapes()
    {
        ribbon.ToolVisible = true;
        Assert.Null(Click(Rules));
        Select(Box(0, 100));
        Assert.Null(Click(Rules));
        // Both boxes share top 200, so the handler must refuse them too.
        Select(Box(100, 200), Box(0, 200));
        Assert.Null(Click(Rules));
        Assert.Equal(new[] { "警告", "警告", "警告" }, captions);
        Assert.Equal(3, slide.Shapes.Count());
    }
}
