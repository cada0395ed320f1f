// Stand-in for the VSTO ribbon designer types (Microsoft.Office.Tools.Ribbon): controls that the host shows and clicks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public class RibbonControlEventArgs : EventArgs
    {
        internal RibbonControlEventArgs(RibbonControl control) { Control = control; }

        public RibbonControl Control { get; private set; }
    }

    public class RibbonUIEventArgs : EventArgs
    {
        internal RibbonUIEventArgs() { }
    }

    public interface IRibbonExtension
    {
    }

    /// <summary>Creates the ribbon controls and remembers the ribbons made with it.</summary>
    public class RibbonFactory
    {
        internal readonly List<IRibbonExtension> ribbons = new List<IRibbonExtension>();

        internal RibbonFactory() { }

        public RibbonTab CreateRibbonTab() { return new RibbonTab(); }
        public RibbonGroup CreateRibbonGroup() { return new RibbonGroup(); }
        public RibbonButton CreateRibbonButton() { return new RibbonButton(); }
        public RibbonLabel CreateRibbonLabel() { return new RibbonLabel(); }
    }

    public abstract class RibbonBase : Component, IRibbonExtension
    {
        protected RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
            Tabs = new List<RibbonTab>();
            factory.ribbons.Add(this);
        }

        public RibbonFactory Factory { get; private set; }
        public string Name { get; set; }
        public string RibbonType { get; set; }
        public IList<RibbonTab> Tabs { get; private set; }

        public event RibbonUIEventHandler Load;

        internal void OnLoad()
        {
            if (Load != null)
                Load(this, new RibbonUIEventArgs());
        }

        /// <summary>
        /// All three layout methods are empty in this stub, so nothing is suspended or redone,
        /// whereas VSTO uses them to pause and resume the ribbon's layout logic while the designer
        /// code builds the ribbon.
        /// </summary>
        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void PerformLayout() { }
    }

    public abstract class RibbonCollectionBase : IEnumerable<IRibbonExtension>
    {
        private readonly RibbonFactory factory;

        protected RibbonCollectionBase(RibbonFactory factory) { this.factory = factory; }

        protected T GetRibbon<T>() where T : IRibbonExtension
        {
            return factory.ribbons.OfType<T>().FirstOrDefault();
        }

        public IEnumerator<IRibbonExtension> GetEnumerator() { return factory.ribbons.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>Label, Name and Visible of a tab, group or control; PropertyChanged tells the host to redraw.</summary>
    public abstract class RibbonComponent : INotifyPropertyChanged
    {
        private string label;
        private bool visible = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; set; }

        public string Label
        {
            get { return label; }
            set { label = value; Changed("Label"); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Changed("Visible"); }
        }

        private void Changed(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void PerformLayout() { }
    }

    public class RibbonTab : RibbonComponent
    {
        internal RibbonTab() { Groups = new List<RibbonGroup>(); }

        public IList<RibbonGroup> Groups { get; private set; }
    }

    public class RibbonGroup : RibbonComponent
    {
        internal RibbonGroup() { Items = new List<RibbonControl>(); }

        public IList<RibbonControl> Items { get; private set; }
    }

    public abstract class RibbonControl : RibbonComponent
    {
    }

    public class RibbonButton : RibbonControl
    {
        internal RibbonButton() { }

        public Microsoft.Office.Core.RibbonControlSize ControlSize { get; set; }
        public bool ShowImage { get; set; }

        public event RibbonControlEventHandler Click;

        /// <summary>What Office does when the user clicks the button.</summary>
        public void PerformClick()
        {
            // VSTO's RibbonButton has no such method; here a click only runs the Click handlers in
            // the order they were attached, and with none attached it does nothing.
            if (Click != null)
                Click(this, new RibbonControlEventArgs(this));
        }
    }

    public class RibbonLabel : RibbonControl
    {
        internal RibbonLabel() { }
    }
}
