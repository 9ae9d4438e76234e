// Stands in for the host program's plug-in API.
using System.Globalization;
using SMath.Control;

namespace SMath.Manager;

public interface IPlugin
{
    AssemblyInfo[] Dependences { get; }
    void Initialize();
}

public interface IPluginCustomRegion
{
    RegionBase CreateNew();
    DragAndDropFileType[] DragAndDropFileTypes { get; }
    bool IsCurrentClipboardSupported { get; }
    MenuButton[] GetContextMenuItems(MenuContext context);
    MenuButton[] MenuItems { get; }
}

public class AssemblyInfo
{
    public Version Version { get; }

    /// <summary>
    /// This stub keeps only the version and ignores the name and guid, whereas the host's own class
    /// keeps all three.
    /// </summary>
    public AssemblyInfo(string name, Version version, Guid guid)
    {
        Version = version;
    }
}

public enum MenuButtonBehavior { AtomicUndo, NoAtomicUndo }

public class MenuButton
{
    public string Text { get; }
    public Action<MenuButtonArgs> Handler { get; }
    public MenuButtonBehavior Behavior { get; set; }

    public MenuButton(string text, Action<MenuButtonArgs> handler)
    {
        Text = text;
        Handler = handler;
    }
}

public class MenuButtonArgs
{
    public RegionBase CurrentRegion { get; set; }
}

public class MenuContext { }

public class DragAndDropFileType { }

public class FileParsingContext { }

public static class GlobalParams
{
    public static string CurLang3Letter
    {
        get { return CultureInfo.CurrentUICulture.ThreeLetterWindowsLanguageName; }
    }
}
