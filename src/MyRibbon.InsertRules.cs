/*
 * Handles a ribbon command that draws a thin gray dashed horizontal line in the gap between each
 * vertically consecutive pair of selected shapes on the current slide. It first checks the license
 * flag, the selection and that there are at least two shapes with distinct top edges, showing a
 * warning and returning null otherwise. It returns the lines as one group, or the single line when
 * only two shapes were selected.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;

namespace BelriRix
{
    public partial class MyRibbon : Microsoft.Office.Core.IRibbonExtensibility
    {
        // 罫線
        public Shape オブジェクト間に罫線を挿入(IRibbonControl control)
        {
            if (!ToolVisible)
            {
                MessageBox.Show("ライセンス認証されていないため、この機能は利用できません。", "SPTツール", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }

            // スライドを取得し、現在選択されているアイテムを取得する
            dynamic slide;
            ShapeRange selShapes;
            // If the window has no slide view or nothing shape-like is selected, either property
            // access throws and is reported with the same selection warning.
            try
            {
                slide = Globals.ThisAddIn.Application.ActiveWindow.View.Slide;
                selShapes = Globals.ThisAddIn.Application.ActiveWindow.Selection.ShapeRange;
            }
            catch
            {
                MessageBox.Show("2つ以上のオブジェクトを選択してください。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }

            // オブジェクトの個数が2未満の場合、終了
            if (selShapes.Count < 2)
            {
                MessageBox.Show("2つ以上のオブジェクトを選択してください。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }

            // 図形をShape配列に格納する
            Shape[] shapeArray = new Shape[selShapes.Count];
            // ShapeRange indexes from 1, so item i lands in slot i - 1.
            for (int i = 1; i <= selShapes.Count; i++)
            {
                shapeArray[i - 1] = selShapes[i];
            }

            // Shape配列を図形の上から下の順に並べ替える
            Array.Sort(shapeArray, delegate (Shape shape1, Shape shape2)
            {
                return shape1.Top.CompareTo(shape2.Top);
            });

            // 高さが同じ時は、アラートを表示して終了する
            for (int i = 0; i < shapeArray.Length - 1; i++)
            {
                // Sorting uses Top only, so after sorting, comparing neighbours finds any tie.
                if (shapeArray[i].Top == shapeArray[i + 1].Top)
                {
                    MessageBox.Show("複数オブジェクトの開始位置（高さ）が同じため、、罫線を挿入できません。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }
            }

            string[] shapeName = new string[shapeArray.Length - 1];

            // 上から下に順番に罫線を挿入する
            for (int i = 0; i < shapeArray.Length - 1; i++)
            {
                // The line runs from the upper shape's right edge to the lower shape's left edge,
                // halfway through the vertical gap: upper Top 100, Height 50 and lower Top 200
                // give lineY = 150 + (200 - 100 - 50) / 2 = 175.
                float startX = shapeArray[i].Left + shapeArray[i].Width;
                float endX = shapeArray[i + 1].Left;
                float lineY = shapeArray[i].Top + shapeArray[i].Height
                    + (shapeArray[i + 1].Top - shapeArray[i].Top - shapeArray[i].Height) / 2;

                dynamic lineObject = slide.Shapes.AddLine(startX, lineY, endX, lineY);
                lineObject.Line.ForeColor.RGB = System.Drawing.Color.Gray.ToArgb();
                lineObject.Line.Weight = 0.5f;
                lineObject.Line.DashStyle = MsoLineDashStyle.msoLineDash;
                lineObject.Line.BeginArrowheadStyle = MsoArrowheadStyle.msoArrowheadNone;
                lineObject.Line.EndArrowheadStyle = MsoArrowheadStyle.msoArrowheadNone;
                // Re-centres the line on the midpoint of startX and endX, using the width
                // PowerPoint reports.
                lineObject.Left = startX + (endX - startX) / 2 - lineObject.Width / 2;
                // Names are kept so that Range can address the new lines together.
                shapeName[i] = lineObject.Name;
            }

            // 罫線をグループ化する
            dynamic result;
            // With one name there is nothing to group, so the single line is returned as it is.
            if (shapeName.Length != 1)
            {
                result = slide.Shapes.Range(shapeName).Group();
            }
            else
            {
                result = slide.Shapes[shapeName[0]];
            }

            return result;
        }
    }
}
