// A plain stand-in for PowerPoint's object model (Office.Core, Interop.PowerPoint): only what BelriRix
// calls, and setters for a host to show a slide and select shapes. It lays out no text and draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Core
{
    public interface IRibbonExtensibility { string GetCustomUI(string RibbonID); }
    public interface IRibbonControl { }

    // Members start at 1, so a property that was never set differs from one that was.
    public enum MsoTextOrientation { msoTextOrientationHorizontal = 1 }
    public enum MsoVerticalAnchor { msoAnchorBottom = 1 }
    /// <summary>
    /// msoFalse is 1 here, whereas in Office it is 0.
    /// </summary>
    public enum MsoTriState { msoFalse = 1 }
    public enum MsoArrowheadStyle { msoArrowheadNone = 1 }
    public enum MsoLineDashStyle { msoLineDash = 1 }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    using Microsoft.Office.Core;

    /// <summary>
    /// ppAlignCenter is 1 here; in PowerPoint it is 2.
    /// </summary>
    public enum PpParagraphAlignment { ppAlignCenter = 1 }

    // Like PowerPoint, each getter below throws when there is no window, slide or selection.
    public class Application
    {
        DocumentWindow window;
        public DocumentWindow ActiveWindow { get => window ?? throw new InvalidOperationException("No window is open."); set => window = value; }
    }

    public class DocumentWindow
    {
        public View View { get; } = new View();
        public Selection Selection { get; } = new Selection();
    }

    public class View
    {
        Slide slide;
        public Slide Slide { get => slide ?? throw new InvalidOperationException("The view shows no slide."); set => slide = value; }
    }

    public class Selection
    {
        ShapeRange range;
        public ShapeRange ShapeRange { get => range ?? throw new InvalidOperationException("Nothing is selected."); set => range = value; }
    }

    public class Slide { public Shapes Shapes { get; } = new Shapes(); }

    public class Shapes : IEnumerable<Shape>
    {
        internal readonly List<Shape> items = new List<Shape>();
        int made;

        public Shape this[string name] => items.Single(s => s.Name == name);
        /// <summary>
        /// Every entry is cast to a name, so shape indices, which PowerPoint's Range also accepts,
        /// fail here with an InvalidCastException.
        /// </summary>
        public ShapeRange Range(object[] names) => new ShapeRange(this, names.Select(n => this[(string)n]));
        public Shape AddTextbox(MsoTextOrientation orientation, float left, float top, float width, float height) => Add("TextBox", left, top, width, height);
        // A line's box starts at its smaller ends and spans the rest.
        public Shape AddLine(float beginX, float beginY, float endX, float endY) =>
            Add("Line", Math.Min(beginX, endX), Math.Min(beginY, endY), Math.Abs(endX - beginX), Math.Abs(endY - beginY));

        internal Shape Add(string kind, float left, float top, float width, float height)
        {
            var shape = new Shape { Name = kind + " " + ++made, Left = left, Top = top, Width = width, Height = height };
            items.Add(shape);
            return shape;
        }

        public IEnumerator<Shape> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ShapeRange
    {
        readonly Shapes shapes;
        readonly List<Shape> items;

        internal ShapeRange(Shapes shapes, IEnumerable<Shape> items)
        {
            this.shapes = shapes;
            this.items = items.ToList();
        }

        public int Count => items.Count;
        // Counts from 1, as PowerPoint does.
        public Shape this[int index] => items[index - 1];

        // The group takes its items' place on the slide, holds them and covers them all.
        public Shape Group()
        {
            shapes.items.RemoveAll(items.Contains);
            float left = items.Min(s => s.Left), top = items.Min(s => s.Top);
            var group = shapes.Add("Group", left, top, items.Max(s => s.Left + s.Width) - left, items.Max(s => s.Top + s.Height) - top);
            group.GroupItems = this;
            return group;
        }
    }

    public class Shape
    {
        public string Name { get; internal set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        /// <summary>
        /// A shape that is not a group has null here; PowerPoint instead raises an error when
        /// GroupItems is read on such a shape.
        /// </summary>
        public ShapeRange GroupItems { get; internal set; }
        public TextFrame TextFrame { get; } = new TextFrame();
        public FillFormat Fill { get; } = new FillFormat();
        public LineFormat Line { get; } = new LineFormat();
    }

    public class TextFrame
    {
        public TextRange TextRange { get; } = new TextRange();
        public MsoVerticalAnchor VerticalAnchor { get; set; }
    }

    public class TextRange
    {
        public string Text { get; set; }
        public ParagraphFormat ParagraphFormat { get; } = new ParagraphFormat();
        public Font Font { get; } = new Font();
    }

    public class Font
    {
        public float Size { get; set; }
        public ColorFormat Color { get; } = new ColorFormat();
    }

    public class ParagraphFormat { public PpParagraphAlignment Alignment { get; set; } }
    public class ColorFormat { public int RGB { get; set; } }
    public class FillFormat { public float Transparency { get; set; } }

    public class LineFormat
    {
        public MsoTriState Visible { get; set; }
        public ColorFormat ForeColor { get; } = new ColorFormat();
        public float Weight { get; set; }
        public MsoLineDashStyle DashStyle { get; set; }
        public MsoArrowheadStyle BeginArrowheadStyle { get; set; }
        public MsoArrowheadStyle EndArrowheadStyle { get; set; }
    }
}
