// Stand-in for the host's wizard framework: the page base class, the navigation interfaces, the
// working set and the wait control that the wizard pages build on. Only what the project calls.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace Sage.AOF
{
    /// <summary>Named values shared by every page of one wizard.</summary>
    public class WorkingSet
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public void AddValue(string name, object value) { _values.Add(name, value); }
        public void SetValue(string name, object value) { _values[name] = value; }
        public object GetValue(string name) { return _values[name]; }
        public bool Contains(string name) { return _values.ContainsKey(name); }
    }
}

namespace Sage.Windows.Forms
{
    public enum ElementDeactivationDirection
    {
        Back,
        Next,
        Cancel,
        BackButton = Back,
        Forward = Next,
        Advance = Next
    }

    /// <summary>A page raises these to switch the wizard's buttons.</summary>
    public interface IEnableNavigationButtons
    {
        event EventHandler DisableNext;
        event EventHandler EnableNext;
        event EventHandler DisableBack;
        event EventHandler EnableBack;
        event EventHandler DisableCancel;
        event EventHandler EnableCancel;
    }

    /// <summary>A page raises ClickNext to move the wizard on as if Next were clicked.</summary>
    public interface IClickNext
    {
        event EventHandler ClickNext;
    }

    /// <summary>The journal of the wizard's run: its title, criteria text and the file it goes to.</summary>
    public interface IJournal
    {
        string Title { get; set; }
        string CriteriaDescription { get; set; }
        string FilePath { get; set; }
    }

    /// <summary>Base of every wizard page.</summary>
    public class UIElementsBase : UserControl
    {
        private readonly Sage.AOF.WorkingSet _workingSet;

        public UIElementsBase(object workingSet)
        {
            _workingSet = (Sage.AOF.WorkingSet)workingSet;
        }

        /// <summary>The text shown under the page title.</summary>
        public string Description { get; set; }

        public Sage.AOF.WorkingSet WorkingSetReference() { return _workingSet; }

        public virtual bool OnOneTimePreActivate() { return true; }
        public virtual bool OnElementActivate() { return true; }
        public virtual bool OnElementDeactivate(ElementDeactivationDirection eDirection) { return true; }
    }
}

namespace Sage.Windows.Forms.Controls
{
    /// <summary>Lines of text over a moving bar while a page works.</summary>
    public class WaitProgressControl : UserControl
    {
        private readonly Label _label = new Label { Dock = DockStyle.Fill };
        private readonly ProgressBar _bar = new ProgressBar { Dock = DockStyle.Bottom, Style = ProgressBarStyle.Marquee, Visible = false };

        public WaitProgressControl()
        {
            Controls.Add(_label);
            Controls.Add(_bar);
        }

        public string[] ControlText
        {
            get { return _label.Text.Split('\n'); }
            set { _label.Text = string.Join("\n", value); }
        }

        public void Start() { _bar.Visible = true; }
        public void Stop() { _bar.Visible = false; }
    }
}

namespace Sage.ApplicationServices.UI
{
    public interface ITSModalDialog
    {
        string Text { get; set; }
        DialogResult ShowDialog(IntPtr parentWindowHandle);
    }

    public interface IArchiveWizard
    {
        /// <summary>The wizard definition: the pages in order.</summary>
        string XML { get; set; }
        void SetClientSize(int width, int height);
        void SetMinimumSize(int width, int height);
        void SetIconWithIndex(string path, int index);
    }
}

namespace Sage.Windows.Forms.CRE
{
    /// <summary>What the wizard's own review page shows and asks.</summary>
    public interface IReviewPage
    {
        string CriteriaDescription { get; }
        System.Data.DataView CriteriaSummaryGridData(out string gridLabel, out NameValueCollection columns);
        string DataType { get; }
        int NumberOfEntities { get; }
        int RecommendedMax { get; }
        bool Validate(object workingSetObject);
    }
}
