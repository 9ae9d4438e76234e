// Stands in for the host program: a worksheet window that loads the plug-in.
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using SMath.Control;
using SMath.Manager;
using SMath.Math;

static class Program
{
    static List<RegionEvaluable> regions = new();
    static FlowLayoutPanel sheet = new();
    static Label results = new();
    static string path;

    [STAThread]
    static void Main(string[] args)
    {
        Type type = Array.Find(Assembly.LoadFrom(args[0]).GetTypes(), typeof(IPluginCustomRegion).IsAssignableFrom);
        IPluginCustomRegion plugin = (IPluginCustomRegion)Activator.CreateInstance(type);
        ((IPlugin)plugin).Initialize();
        foreach (AssemblyInfo dependence in ((IPlugin)plugin).Dependences)
        {
            // The plug-in is refused when any dependence asks for a newer version than this
            // assembly's own.
            if (dependence.Version > typeof(Program).Assembly.GetName().Version)
            {
                MessageBox.Show("The plug-in needs version " + dependence.Version);
                return;
            }
        }
        Form form = new();
        form.Text = "Worksheet";
        MenuStrip menu = new();
        foreach (MenuButton button in plugin.MenuItems)
        {
            menu.Items.Add(button.Text, null, delegate
            {
                MenuButtonArgs menuArgs = new();
                button.Handler(menuArgs);
                Add((RegionEvaluable)menuArgs.CurrentRegion);
                Evaluate();
            });
        }
        sheet.Dock = DockStyle.Fill;
        results.Dock = DockStyle.Bottom;
        form.Controls.AddRange(new Control[] { sheet, results, menu });
        path = args.Length > 1 ? args[1] : null;
        if (File.Exists(path))
        {
            XmlTextReader reader = new(path);
            while (reader.ReadToFollowing("region"))
            {
                RegionEvaluable region = (RegionEvaluable)plugin.CreateNew();
                region.FromXml(reader, new FileParsingContext());
                Add(region);
            }
            reader.Close();
        }
        Evaluate();
        Application.Run(form);
    }

    static void Add(RegionEvaluable region)
    {
        regions.Add(region);
        TextBox description = new();
        description.Text = region.DescriptionText;
        description.TextChanged += delegate
        {
            region.DescriptionText = description.Text;
            Evaluate();
        };
        UserControl box = new();
        box.Size = region.Size;
        box.Paint += delegate(object sender, PaintEventArgs e) { region.OnPaint(e); };
        box.MouseDown += delegate(object sender, MouseEventArgs e)
        {
            box.Focus();
            region.OnMouseDown(e);
        };
        box.KeyPress += delegate(object sender, KeyPressEventArgs e)
        {
            // Ctrl+D arrives as the control character 4.
            if (e.KeyChar == '\x4')
            {
                Add((RegionEvaluable)region.Clone());
                Evaluate();
            }
            else
            {
                region.OnCommandSend(e.KeyChar.ToString());
            }
        };
        region.Invalidated += box.Invalidate;
        region.EvaluationRequested += Evaluate;
        Panel panel = new();
        bool showOrdinal = false;
        panel.Visible = region is IRegionForViewer viewer && viewer.CreateControlContent(panel, ref showOrdinal);
        sheet.Controls.AddRange(new Control[] { description, box, panel });
        sheet.SetFlowBreak(description, true);
        sheet.SetFlowBreak(panel, true);
    }

    static void Evaluate()
    {
        Store store = new();
        string errors = "";
        foreach (RegionEvaluable region in regions)
        {
            region.Error = null;
            region.OnEvaluation(store);
            if (region.Error != null)
            {
                errors += "   " + region.Error.Message;
            }
        }
        results.Text = string.Join("   ", store.Definitions) + errors;
        if (path != null)
        {
            XmlTextWriter writer = new(path, null);
            writer.WriteStartElement("worksheet");
            foreach (RegionEvaluable region in regions)
            {
                writer.WriteStartElement("region");
                region.ToXml(writer, new FileParsingContext());
                writer.WriteEndElement();
            }
            writer.Close();
        }
    }
}
