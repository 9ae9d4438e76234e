// Stands in for the host program's worksheet regions.
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using SMath.Manager;
using SMath.Math;

namespace SMath.Control;

public enum ElementPosition { Top }

public interface IRegionForViewer
{
    bool CreateControlContent(System.Windows.Forms.Control control, ref bool showOrdinal);
}

public abstract class RegionBase
{
    public Size Size { get; set; }
    public bool Focused { get; set; }
    // Asks the host to repaint.
    public event Action Invalidated;

    public Rectangle InnerBounds
    {
        get { return new Rectangle(Point.Empty, Size); }
    }

    protected RegionBase() { }

    protected RegionBase(RegionBase region)
    {
        Size = region.Size;
    }

    public void Invalidate()
    {
        Invalidated?.Invoke();
    }

    public virtual void OnPaint(PaintEventArgs e) { }
    public virtual void OnMouseDown(MouseEventArgs e) { }
    public virtual void OnCommandSend(string value) { }
    public virtual void OnEvaluation(Store store) { }
    public virtual void FromXml(XmlTextReader reader, FileParsingContext parsingContext) { }
    public virtual void ToXml(XmlTextWriter writer, FileParsingContext parsingContext) { }
    public abstract RegionBase Clone();
}

public abstract class RegionEvaluable : RegionBase
{
    public string DescriptionText { get; set; } = "";
    public ElementPosition DescriptionPosition { get; set; }
    // The host clears it at each evaluation.
    public Exception Error { get; set; }
    // Asks the host to evaluate.
    public event Action EvaluationRequested;

    protected RegionEvaluable() { }

    protected RegionEvaluable(RegionEvaluable region)
        : base(region)
    {
        DescriptionText = region.DescriptionText;
    }

    public void RequestForEvaluation()
    {
        EvaluationRequested?.Invoke();
    }

    // Names and numbers are operands, other characters operators; "#" stands for an empty description.
    public Term[] Terms
    {
        get
        {
            string text = DescriptionText.Trim() == "" ? "#" : DescriptionText;
            List<Term> terms = new();
            foreach (Match m in Regex.Matches(text, @"(\w[\w.]*)|\S"))
            {
                terms.Add(new Term(m.Value, m.Groups[1].Success ? TermType.Operand : TermType.Operator, 0));
            }
            return terms.ToArray();
        }
    }

    /// <summary>
    /// This stub only stores the error and ignores the index and term, which the host uses to mark
    /// where in the region the error lies.
    /// </summary>
    public void ShowError(Exception error, int index, Term term)
    {
        Error = error;
    }

    public override void FromXml(XmlTextReader reader, FileParsingContext parsingContext)
    {
        DescriptionText = reader.GetAttribute("description") ?? "";
    }

    public override void ToXml(XmlTextWriter writer, FileParsingContext parsingContext)
    {
        writer.WriteAttributeString("description", DescriptionText);
    }
}

public abstract class RegionHolder<T> : RegionEvaluable where T : RegionEvaluable, new()
{
    protected T canv;

    protected RegionHolder()
    {
        canv = new T();
        Size = canv.Size;
        Hook();
    }

    protected RegionHolder(RegionHolder<T> region)
        : base(region)
    {
        canv = (T)region.canv.Clone();
        Hook();
    }

    void Hook()
    {
        canv.Invalidated += Invalidate;
        canv.EvaluationRequested += RequestForEvaluation;
    }

    public override void OnPaint(PaintEventArgs e)
    {
        canv.OnPaint(e);
    }

    public override void OnMouseDown(MouseEventArgs e)
    {
        canv.OnMouseDown(e);
    }

    public override void OnCommandSend(string value)
    {
        canv.OnCommandSend(value);
    }
}
