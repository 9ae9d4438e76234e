/*
 * Plugin entry point that registers the check box region. The host creates regions through
 * CreateNew, or through the single menu button, which puts a new region into the menu arguments.
 * Initialize fills the dependency, drag-and-drop and menu arrays, so those properties return null
 * until it has run.
 */
using System;
using SMath.Manager;
using SMath.Control;

namespace CheckBoxRegion
{
    public class Implementer : IPluginCustomRegion, IPlugin, IDisposable
    {
        #region Interface implementation
        AssemblyInfo[] dependences;
        MenuButton[] menuButtons;
        DragAndDropFileType[] dragAndDropFileTypes;

        RegionBase IPluginCustomRegion.CreateNew()
        {
            return new CheckBoxRegion();
        }

        DragAndDropFileType[] IPluginCustomRegion.DragAndDropFileTypes
        {
            get
            {
                return dragAndDropFileTypes;
            }
        }

        /// <summary>
        /// Clipboard content is not accepted for this region type.
        /// </summary>
        bool IPluginCustomRegion.IsCurrentClipboardSupported
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// There are no context menu entries; each call returns a fresh empty array.
        /// </summary>
        MenuButton[] IPluginCustomRegion.GetContextMenuItems(MenuContext context)
        {
            return new MenuButton[] { };
        }

        MenuButton[] IPluginCustomRegion.MenuItems
        {
            get
            {
                return menuButtons;
            }
        }

        AssemblyInfo[] IPlugin.Dependences
        {
            get
            {
                return dependences;
            }
        }
        #endregion

        void InsertCheckbox(MenuButtonArgs args)
        {
            args.CurrentRegion = new CheckBoxRegion();
        }

        void IPlugin.Initialize()
        {
            // Declares a single dependency on SMath Studio version 0.95.
            dependences = new AssemblyInfo[] { 
                new AssemblyInfo("SMath Studio", new Version(0, 95), new Guid("a37cba83-b69c-4c71-9992-55ff666763bd"))
            };
            dragAndDropFileTypes = new DragAndDropFileType[] { 
            };
            // The label is the Russian text when the host language code is "RUS", and "Checkbox"
            // otherwise.
            MenuButton checkboxButton = new MenuButton(
                GlobalParams.CurLang3Letter == "RUS" ? "Флажок" : "Checkbox",
                InsertCheckbox);
            checkboxButton.Behavior = MenuButtonBehavior.NoAtomicUndo;
            menuButtons = new MenuButton[] { 
                checkboxButton,
            };
        }

        #region IDisposable Members
        /// <summary>
        /// Nothing to release, since the plugin holds only arrays.
        /// </summary>
        void IDisposable.Dispose()
        {
        }
        #endregion
    }
}
