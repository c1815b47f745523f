/*
 * Loads the ribbon layout from an embedded XML resource. When the licence flag is set, it inserts
 * onto the current slide a bottom-anchored "XXX" text box sitting on a thin black horizontal line,
 * and returns the two shapes as one group. If the flag is false or no slide can be read, a warning
 * box is shown and null is returned.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using System;
using System.Drawing;
using System.Windows.Forms;
using Office = Microsoft.Office.Core;

namespace BelriRix
{
    public partial class MyRibbon : Office.IRibbonExtensibility
    {
        // The licence flag: false until the licence is authenticated.
        public bool ToolVisible { get; set; }

        public string GetCustomUI(string ribbonID)
        {
            // The resource is looked up by its full manifest name. If no resource has that name,
            // the stream is null and the StreamReader constructor throws.
            using (var reader = new System.IO.StreamReader(GetType().Assembly.GetManifestResourceStream("BelriRix.MyRibbon.xml")))
            {
                return reader.ReadToEnd();
            }
        }

        public Shape 鍋蓋挿入(Office.IRibbonControl control)
        {
            if (ToolVisible == false)
            {
                //ライセンス認証されていなかったらツールの機能は使えない
                MessageBox.Show("ライセンス認証されていないため、この機能は利用できません。", "SPTツール", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            dynamic activeSlide;
            // Reading the slide fails when there is no active window or the view shows no single
            // slide; the catch turns that into a warning.
            try
            {
                activeSlide = Globals.ThisAddIn.Application.ActiveWindow.View.Slide;
            }
            catch
            {
                MessageBox.Show("スライドを選択してください。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            // The text box and the line share this origin (partly left of the slide edge) and this
            // width.
            float i_x = -100;
            float i_y = 100;
            float i_w = 141.7325F;
            var xxx = activeSlide.Shapes.AddTextbox(Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationHorizontal, i_x, i_y, i_w, 0);
            xxx.TextFrame.TextRange.Text = "XXX";
            xxx.TextFrame.VerticalAnchor = Microsoft.Office.Core.MsoVerticalAnchor.msoAnchorBottom;
            xxx.TextFrame.TextRange.ParagraphFormat.Alignment = PpParagraphAlignment.ppAlignCenter;
            xxx.Fill.Transparency = 1;
            xxx.Line.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
            xxx.TextFrame.TextRange.Font.Size = 16;
            xxx.TextFrame.TextRange.Font.Color.RGB = Color.Black.ToArgb();
            xxx.Height = 0;

            var shape = activeSlide.Shapes.AddLine(i_x, i_y, i_x + i_w, i_y);
            shape.Line.ForeColor.RGB = Color.Black.ToArgb();
            shape.Line.Weight = 0.5f;
            shape.Line.BeginArrowheadStyle = Microsoft.Office.Core.MsoArrowheadStyle.msoArrowheadNone;
            shape.Line.EndArrowheadStyle = Microsoft.Office.Core.MsoArrowheadStyle.msoArrowheadNone;
            // Sets the box's bottom edge level with the line, so the bottom-anchored text sits
            // just above it.
            xxx.Top = shape.Top - xxx.Height;
            float textCenter = xxx.Left + xxx.Width / 2;
            float lineCenter = shape.Left + shape.Width / 2;
            // Moves the box by the gap between the two centres. For example, a box 150 wide has
            // its centre at -25 and the line's is at -29.13, so Left becomes -104.13.
            xxx.Left = xxx.Left - (textCenter - lineCenter);
            return activeSlide.Shapes.Range(new object[] { xxx.Name, shape.Name }).Group();
        }
    }
}
