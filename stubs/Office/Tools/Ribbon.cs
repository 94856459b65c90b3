// Stand-in for the VSTO ribbon types (Microsoft.Office.Tools.Ribbon): ribbons, tabs, groups and controls that keep
// their state, real Items lists, and events. A host (the window, a test) acts as the user through the Raise* methods.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public class RibbonControlEventArgs : EventArgs
    {
        internal RibbonControlEventArgs(RibbonControl control)
        {
            Control = control;
        }

        public RibbonControl Control { get; }
    }

    public class RibbonUIEventArgs : EventArgs
    {
        internal RibbonUIEventArgs(IRibbonUI ribbonUI)
        {
            RibbonUI = ribbonUI;
        }

        /// <summary>The ribbon's IRibbonUI, typed dynamic as RibbonBase.RibbonUI is.</summary>
        public dynamic RibbonUI { get; }
    }

    /// <summary>Makes the ribbon parts (one factory per add-in) and knows the ribbons built with it.</summary>
    public class RibbonFactory
    {
        internal readonly List<RibbonBase> ribbons = new List<RibbonBase>();

        public RibbonTab CreateRibbonTab() => new RibbonTab();

        public RibbonGroup CreateRibbonGroup() => new RibbonGroup();

        public RibbonButton CreateRibbonButton() => new RibbonButton();

        public RibbonToggleButton CreateRibbonToggleButton() => new RibbonToggleButton();

        public RibbonCheckBox CreateRibbonCheckBox() => new RibbonCheckBox();

        public RibbonEditBox CreateRibbonEditBox() => new RibbonEditBox();

        public RibbonComboBox CreateRibbonComboBox() => new RibbonComboBox();

        public RibbonDropDown CreateRibbonDropDown() => new RibbonDropDown();

        public RibbonDropDownItem CreateRibbonDropDownItem() => new RibbonDropDownItem();

        public RibbonLabel CreateRibbonLabel() => new RibbonLabel();

        public RibbonBox CreateRibbonBox() => new RibbonBox();

        public RibbonButtonGroup CreateRibbonButtonGroup() => new RibbonButtonGroup();
    }

    /// <summary>A ribbon (the add-in's JIRARibbon derives from it); it registers with the factory it is built with.</summary>
    public class RibbonBase : Component
    {
        private readonly RibbonUIState ribbonUI = new RibbonUIState();

        protected RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
            factory.ribbons.Add(this);
        }

        public event RibbonUIEventHandler Load;

        public RibbonFactory Factory { get; }

        /// <summary>
        /// The ribbon's IRibbonUI. Typed dynamic: the linked IRibbonUI declaration is a [TypeIdentifier] (embedded
        /// interop) type, which another assembly cannot name without a primary interop assembly (error CS1748).
        /// </summary>
        public dynamic RibbonUI => ribbonUI;

        /// <summary>The tab last activated through RibbonUI.ActivateTab (null before).</summary>
        public string ActiveTabId => ribbonUI.ActiveTab;

        public string Name { get; set; }

        public string RibbonType { get; set; }

        public IList<RibbonTab> Tabs { get; } = new ObservableCollection<RibbonTab>();

        internal void OnLoad()
        {
            Load?.Invoke(this, new RibbonUIEventArgs(ribbonUI));
        }

        public sealed class RibbonUIState : IRibbonUI
        {
            internal string ActiveTab;

            public void ActivateTab(string ControlID)
            {
                ActiveTab = ControlID;
            }
        }
    }

    /// <summary>The ribbons of an add-in (its ThisRibbonCollection, Globals.Ribbons).</summary>
    public class RibbonCollectionBase
    {
        private readonly RibbonFactory factory;

        protected RibbonCollectionBase(RibbonFactory factory)
        {
            this.factory = factory;
        }

        /// <summary>The ribbon of type T built with this collection's factory (null if none is).</summary>
        public T GetRibbon<T>() where T : RibbonBase => factory.ribbons.OfType<T>().FirstOrDefault();
    }

    /// <summary>A part of a ribbon: name, label, visibility, enabled state and a tag.</summary>
    public abstract class RibbonComponent
    {
        public string Name { get; set; }

        public string Label { get; set; }

        public bool Visible { get; set; } = true;

        public bool Enabled { get; set; } = true;

        public dynamic Tag { get; set; }
    }

    public abstract class RibbonControl : RibbonComponent
    {
    }

    public class RibbonTab : RibbonComponent
    {
        public IList<RibbonGroup> Groups { get; } = new ObservableCollection<RibbonGroup>();
    }

    public class RibbonGroup : RibbonComponent
    {
        public IList<RibbonControl> Items { get; } = new ObservableCollection<RibbonControl>();
    }

    public class RibbonBox : RibbonControl
    {
        public IList<RibbonControl> Items { get; } = new ObservableCollection<RibbonControl>();
    }

    public class RibbonButtonGroup : RibbonControl
    {
        public IList<RibbonControl> Items { get; } = new ObservableCollection<RibbonControl>();
    }

    public class RibbonLabel : RibbonControl
    {
    }

    public class RibbonDropDownItem : RibbonComponent
    {
    }

    public class RibbonButton : RibbonControl
    {
        public event RibbonControlEventHandler Click;

        public string OfficeImageId { get; set; }

        public System.Drawing.Image Image { get; set; }

        /// <summary>A user's click: raises Click.</summary>
        public void RaiseClick()
        {
            Click?.Invoke(this, new RibbonControlEventArgs(this));
        }
    }

    public class RibbonToggleButton : RibbonControl
    {
        public event RibbonControlEventHandler Click;

        public bool Checked { get; set; }

        public string OfficeImageId { get; set; }

        /// <summary>A user's click: toggles Checked, then raises Click.</summary>
        public void RaiseClick()
        {
            Checked = !Checked;
            Click?.Invoke(this, new RibbonControlEventArgs(this));
        }
    }

    public class RibbonCheckBox : RibbonControl
    {
        public event RibbonControlEventHandler Click;

        public bool Checked { get; set; }

        /// <summary>A user's click: toggles Checked, then raises Click.</summary>
        public void RaiseClick()
        {
            Checked = !Checked;
            Click?.Invoke(this, new RibbonControlEventArgs(this));
        }
    }

    public class RibbonEditBox : RibbonControl
    {
        public event RibbonControlEventHandler TextChanged;

        public string Text { get; set; } = "";

        /// <summary>A user's entry: sets Text, then raises TextChanged.</summary>
        public void RaiseTextChanged(string text)
        {
            Text = text;
            RaiseTextChanged();
        }

        public void RaiseTextChanged()
        {
            TextChanged?.Invoke(this, new RibbonControlEventArgs(this));
        }
    }

    public class RibbonComboBox : RibbonControl
    {
        public event RibbonControlEventHandler TextChanged;

        public event RibbonControlEventHandler ItemsLoading;

        public string Text { get; set; } = "";

        public IList<RibbonDropDownItem> Items { get; } = new ObservableCollection<RibbonDropDownItem>();

        /// <summary>A user's entry or pick from the list: sets Text, then raises TextChanged.</summary>
        public void RaiseTextChanged(string text)
        {
            Text = text;
            RaiseTextChanged();
        }

        public void RaiseTextChanged()
        {
            TextChanged?.Invoke(this, new RibbonControlEventArgs(this));
        }

        /// <summary>The user opens the list: raises ItemsLoading.</summary>
        public void RaiseItemsLoading()
        {
            ItemsLoading?.Invoke(this, new RibbonControlEventArgs(this));
        }
    }

    public class RibbonDropDown : RibbonControl
    {
        private RibbonDropDownItem selected;

        public event RibbonControlEventHandler SelectionChanged;

        public IList<RibbonDropDownItem> Items { get; } = new ObservableCollection<RibbonDropDownItem>();

        /// <summary>The chosen item; the first item until one is chosen (or when the chosen one was removed).</summary>
        public RibbonDropDownItem SelectedItem
        {
            get => selected != null && Items.Contains(selected) ? selected : Items.FirstOrDefault();
            set => selected = value;
        }

        /// <summary>A user's pick: sets SelectedItem, then raises SelectionChanged.</summary>
        public void RaiseSelectionChanged(RibbonDropDownItem item)
        {
            SelectedItem = item;
            RaiseSelectionChanged();
        }

        public void RaiseSelectionChanged()
        {
            SelectionChanged?.Invoke(this, new RibbonControlEventArgs(this));
        }
    }
}
