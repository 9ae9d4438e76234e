/*
 * Exercises a checkbox region plug-in through the host's interfaces and checks the variable
 * definitions its regions leave in a fresh store. New creates a region from an initialized
 * plug-in, sets its description and sends a space to check it. Defined runs one evaluation and
 * joins the store's "name = value" lines. Read turns an XML element's attributes into a region
 * that starts unchecked. The tests drive regions by command, mouse, painting, saving and opening,
 * copying and the viewer checkbox.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using SMath.Control;
using SMath.Manager;
using SMath.Math;
using Xunit;
using static Xunit.Assert;

public class CheckBoxTests
{
    static IPluginCustomRegion Plugin()
    {
        // Initialize runs before the plug-in is used as a region source, as the host calls it
        // right after creation.
        IPlugin plugin = new CheckBoxRegion.Implementer();
        plugin.Initialize();
        return (IPluginCustomRegion)plugin;
    }

    static RegionEvaluable New(string description, bool check)
    {
        RegionEvaluable region = (RegionEvaluable)Plugin().CreateNew();
        region.DescriptionText = description;
        if (check)
        {
            // A space sent as a command checks the region; regions asked for unchecked are left as
            // created.
            region.OnCommandSend(" ");
        }
        return region;
    }

    static string Defined(RegionBase region)
    {
        // A fresh store per call means only this region's definitions appear, and an empty string
        // means it defined nothing.
        Store store = new();
        region.OnEvaluation(store);
        return string.Join(", ", store.Definitions);
    }

    static RegionEvaluable Read(string xml)
    {
        XmlTextReader reader = new(new StringReader(xml));
        // Read moves the reader onto the first element so FromXml can take its attributes; because
        // the region starts unchecked, a missing checked attribute leaves it unchecked.
        reader.Read();
        RegionEvaluable region = New("", false);
        region.FromXml(reader, new FileParsingContext());
        return region;
    }

    [Fact]
    public void StartGivesTheCheckboxButton()
    {
        MenuButton button = Single(Plugin().MenuItems);
        Equal("Checkbox", button.Text);
        Equal(MenuButtonBehavior.NoAtomicUndo, button.Behavior);
        MenuButtonArgs args = new();
        button.Handler(args);
        NotNull(args.CurrentRegion);
        CultureInfo culture = CultureInfo.CurrentUICulture;
        // The culture is switched to Russian only to check the localized caption, then restored.
        CultureInfo.CurrentUICulture = new("ru-RU");
        Equal("Флажок", Plugin().MenuItems[0].Text);
        CultureInfo.CurrentUICulture = culture;
    }

    [Fact]
    public void EvaluationDefinesTheVariable()
    {
        RegionEvaluable region = New("x", false);
        string requests = "";
        region.EvaluationRequested += delegate { requests += "evaluate "; };
        region.Invalidated += delegate { requests += "repaint"; };
        // A left click at (5, 5) checks the unchecked region, which asks first for evaluation and
        // then for a repaint, as the order in requests shows.
        region.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
        Equal("x = 1", Defined(region));
        Equal("evaluate repaint", requests);
        // A key other than space leaves the checked state as it was.
        region.OnCommandSend("a");
        Equal("x = 1", Defined(region));
        // An empty description defines nothing and records a MissingQuantity error on the region
        // instead.
        RegionEvaluable empty = New("", false);
        Equal("", Defined(empty));
        Equal("MissingQuantity", IsType<EvaluationException>(empty.Error).Message);
        // A description that is not a single name, such as x+1, defines nothing even when checked.
        Equal("", Defined(New("x+1", true)));
    }

    [Theory, InlineData(true), InlineData(false)]
    public void PaintFillsTheInnerSquare(bool check)
    {
        Bitmap bitmap = new(22, 22);
        New("x", check).OnPaint(new PaintEventArgs(Graphics.FromImage(bitmap), new Rectangle(0, 0, 22, 22)));
        // The fill is black when checked and light gray when not; on the 22 by 22 bitmap it
        // reaches (1, 1) and (20, 20) while the corners (0, 0) and (21, 21) stay transparent, so
        // the square is inset by one pixel.
        int fill = (check ? Color.Black : Color.LightGray).ToArgb();
        Equal(fill, bitmap.GetPixel(1, 1).ToArgb());
        Equal(fill, bitmap.GetPixel(20, 20).ToArgb());
        Equal(0, bitmap.GetPixel(0, 0).ToArgb());
        Equal(0, bitmap.GetPixel(21, 21).ToArgb());
    }

    [Fact]
    public void SaveAndOpenKeepTheState()
    {
        StringWriter text = new();
        XmlTextWriter writer = new(text);
        writer.WriteStartElement("r");
        // The checked state is saved as a checked attribute beside the description.
        New("x", true).ToXml(writer, new FileParsingContext());
        writer.WriteEndElement();
        Contains("checked=\"true\"", text.ToString());
        Equal("x = 1", Defined(Read(text.ToString())));
        // An element without checked reads as unchecked and gives x = 0, while a value that is not
        // a boolean, such as yes, throws FormatException.
        Equal("x = 0", Defined(Read("<r description=\"x\"/>")));
        Throws<FormatException>(delegate { Read("<r checked=\"yes\"/>"); });
    }

    [Fact]
    public void CopyKeepsTheState()
    {
        // A clone of a checked region still defines x = 1.
        Equal("x = 1", Defined(New("x", true).Clone()));
    }

    [Fact]
    public void ViewerCheckBoxTogglesTheRegion()
    {
        RegionEvaluable region = New("x", true);
        int evaluations = 0;
        region.EvaluationRequested += delegate { evaluations++; };
        Panel control = new();
        bool showOrdinal = false;
        // The viewer content is a single CheckBox captioned with the description and checked like
        // the region, and the panel takes the box's height.
        True(((IRegionForViewer)region).CreateControlContent(control, ref showOrdinal));
        CheckBox box = IsType<CheckBox>(Single(control.Controls));
        Equal("x", box.Text);
        True(box.Checked);
        Equal(box.Height, control.Height);
        // Unchecking the viewer box unchecks the region and requests exactly one evaluation.
        box.Checked = false;
        Equal("x = 0", Defined(region));
        Equal(1, evaluations);
    }
}
