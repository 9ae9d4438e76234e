/*
 * Draws a 22x22 square that flips its Checked flag on a mouse press or a space command, then asks
 * for re-evaluation and a repaint. The region that holds the canvas reads this flag.
 */
using SMath.Control;
using System.Drawing;
using System.Windows.Forms;
using SMath.Manager;
using SMath.Math;

namespace CheckBoxRegion
{
    class CheckBoxCanvas : RegionEvaluable
    {
        bool checkb;
        internal bool Checked
        {
            get { return checkb; }
            set { checkb = value; }
        }

        public CheckBoxCanvas()
        {
            this.Size = new Size(22, 22);
        }

        public CheckBoxCanvas(CheckBoxCanvas region)
            : base(region)
        {
        }

        public override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The square is black when checked and light gray otherwise. The fill starts one pixel
            // in from the clip origin and is two pixels smaller than the inner bounds, leaving a
            // border.
            e.Graphics.FillRectangle(Checked ? Brushes.Black : Brushes.LightGray, 
                        e.ClipRectangle.X + 1, e.ClipRectangle.Y + 1, 
                        this.InnerBounds.Width - 2, this.InnerBounds.Height - 2);
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            // The flag is toggled first so the evaluation request and the repaint both see the new
            // state.
            Checked ^= true;
            RequestForEvaluation();
            Invalidate();
            base.OnMouseDown(e);
        }

        public override void OnCommandSend(string value)
        {
            // A single space toggles the box like a click does. Any other command goes to the base
            // handler.
            if (value == " ")
            {
                Checked ^= true;
                RequestForEvaluation();
                Invalidate();
            }
            else
                base.OnCommandSend(value);
        }

        public override RegionBase Clone()
        {
            return new CheckBoxCanvas(this);
        }

        public override void OnEvaluation(Store store)
        {
        }
    }
}
