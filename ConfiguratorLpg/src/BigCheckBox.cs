/*
 * Checkbox that paints a box sized to the control's height over the standard drawing made by base
 * painting.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ConfiguratorLpg
{
    class BigCheckBox : CheckBox
    {
        public BigCheckBox()
        {
            this.TextAlign = ContentAlignment.MiddleRight;
        }

        public override bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }

            set
            {
                // Ignores the assigned value, so AutoSize stays off and layout sets the height
                // that sizes the box.
                base.AutoSize = false;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // A height of 22 gives a 20-pixel box drawn from y=1, leaving one pixel above and
            // below.
            int d = this.ClientSize.Height-2;

            var newRectangle = new Rectangle(new Point(0, 1), new Size(d,d));

            ControlPaint.DrawCheckBox(e.Graphics, newRectangle, this.Checked ? ButtonState.Checked : ButtonState.Normal);

        }
    }
}
