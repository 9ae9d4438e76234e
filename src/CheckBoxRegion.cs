/*
 * Wraps the toggle canvas as a worksheet region with its description on top, and turns the canvas
 * state into a definition: a single operand term in the region is defined as 1 when checked and 0
 * when not. The state is saved as a lowercase "checked" XML attribute. When the sheet is shown in
 * a viewer, the state is mirrored into a native WinForms check box.
 */
using System;
using SMath.Control;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using SMath.Manager;
using SMath.Math;

namespace CheckBoxRegion
{
    class CheckBoxRegion : RegionHolder<CheckBoxCanvas>, IRegionForViewer
    {
        /// <summary>
        /// Forwards to the canvas, so the canvas flag is the only storage of the state.
        /// </summary>
        bool Checked
        {
            get { return canv.Checked; }
            set { canv.Checked = value; }
        }

        public CheckBoxRegion()
        {
            Checked = false;
            DescriptionPosition = ElementPosition.Top;
        }

        public CheckBoxRegion(CheckBoxRegion region)
            : base(region)
        {
            // The flag is copied explicitly after the base copy.
            Checked = region.Checked;
        }

        public override RegionBase Clone()
        {
            return new CheckBoxRegion(this);
        }

        public override void OnEvaluation(Store store)
        {
            // A lone "#" term is the empty placeholder and is reported as a missing quantity. A
            // lone operand such as x with the box checked yields the definition x = 1. Any other
            // term shape defines nothing.
            if(Terms.Length == 1 && Terms[0].Text == "#")
                ShowError(new EvaluationException(Errors.MissingQuantity), 0, Terms[0]);
            else if (Terms.Length == 1 && Terms[0].Type == TermType.Operand)
                store.AddDefinition(Terms[0].Text, new Term[] { new Term(Checked?"1":"0", TermType.Operand, 0) }, new Term[0]);
        }

        public override void FromXml(XmlTextReader reader, FileParsingContext parsingContext)
        {
            // A missing attribute gives null, which Convert.ToBoolean turns into false.
            Checked = Convert.ToBoolean(reader.GetAttribute("checked"));
            base.FromXml(reader, parsingContext);
        }

        public override void ToXml(XmlTextWriter writer, FileParsingContext parsingContext)
        {
            writer.WriteAttributeString("checked", Checked.ToString().ToLower());
            base.ToXml(writer, parsingContext);
        }

        public bool CreateControlContent(Control control, ref bool showOrdinal)
        {
            CheckBox checkb = new CheckBox();
            checkb.Location = new Point(3, 0);
            checkb.Size = new Size(control.Width - 3, checkb.Height);
            checkb.Text = this.DescriptionText;
            checkb.Checked = Checked;
            // Changes to the viewer check box are routed through the canvas space command, which
            // toggles the canvas state and requests evaluation.
            checkb.CheckedChanged += 
                delegate
                {
                    canv.Focused = true;
                    canv.OnCommandSend(" ");
                };
            control.Size = new Size(control.Width, checkb.Height);
            control.Controls.Add(checkb);
            return true;
        }
    }
}
