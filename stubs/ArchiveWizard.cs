// Stand-in for the host framework's archive wizard: a dialog that builds the pages that its XML
// names, leads the user through them with Back / Next / Cancel and ends on its own review page.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Sage.AOF;
using Sage.ApplicationServices.UI;

namespace Sage.Windows.Forms.CRE
{
    public class ArchiveWizard : Form, IArchiveWizard, ITSModalDialog
    {
        private readonly WorkingSet _workingSet = new WorkingSet();
        private readonly List<UIElementsBase> _pages = new List<UIElementsBase>();
        private readonly List<string> _titles = new List<string>();
        private readonly HashSet<UIElementsBase> _preActivated = new HashSet<UIElementsBase>();
        private readonly Label _title = new Label { Dock = DockStyle.Top, Height = 24, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        private readonly Label _description = new Label { Dock = DockStyle.Top, Height = 40 };
        private readonly Panel _pageArea = new Panel { Dock = DockStyle.Fill, Padding = new Padding(12) };
        private readonly Button _back = new Button { Name = "backButton", Text = "< &Back" };
        private readonly Button _next = new Button { Name = "nextButton", Text = "&Next >" };
        private readonly Button _cancel = new Button { Name = "cancelButton", Text = "Cancel" };
        private string _xml;
        private int _current = -1;

        public ArchiveWizard()
        {
            _workingSet.AddValue("IJournal", new Journal());
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { _cancel, _next, _back });
            Controls.Add(_pageArea);
            Controls.Add(_description);
            Controls.Add(_title);
            Controls.Add(buttons);
            StartPosition = FormStartPosition.CenterScreen;
            _back.Click += delegate { if (_current > 0 && Current.OnElementDeactivate(ElementDeactivationDirection.Back)) ShowPage(_current - 1); };
            _next.Click += delegate { GoNext(); };
            _cancel.Click += delegate { Close(); };
            FormClosing += delegate { if (DialogResult != DialogResult.OK && _current >= 0) Current.OnElementDeactivate(ElementDeactivationDirection.Cancel); };
            Shown += delegate { ShowPage(0); };
        }

        private UIElementsBase Current { get { return _pages[_current]; } }

        /// <summary>Setting the definition builds every page it lists, in order.</summary>
        public string XML
        {
            get { return _xml; }
            set
            {
                _xml = value;
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(value);
                foreach (XmlElement element in doc.DocumentElement.SelectNodes("Page|ReviewPage"))
                {
                    UIElementsBase page = element.Name == "ReviewPage"
                        ? new ReviewElement(_workingSet)
                        : (UIElementsBase)Activator.CreateInstance(Type.GetType(element.GetAttribute("Type"), true), _workingSet);
                    AddPage(page, element.GetAttribute("Title"));
                }
            }
        }

        private void AddPage(UIElementsBase page, string title)
        {
            page.Dock = DockStyle.Fill;
            page.Visible = false;
            _pages.Add(page);
            _titles.Add(title);
            _pageArea.Controls.Add(page);
            CreateHandles(page);
            IEnableNavigationButtons buttons = page as IEnableNavigationButtons;
            if (buttons != null)
            {
                buttons.DisableNext += delegate { _next.Enabled = false; };
                buttons.EnableNext += delegate { _next.Enabled = true; };
                buttons.DisableBack += delegate { _back.Enabled = false; };
                buttons.EnableBack += delegate { _back.Enabled = true; };
                buttons.DisableCancel += delegate { _cancel.Enabled = false; };
                buttons.EnableCancel += delegate { _cancel.Enabled = true; };
            }
            IClickNext clickNext = page as IClickNext;
            if (clickNext != null)
            {
                clickNext.ClickNext += delegate { GoNext(); };
            }
        }

        /// <summary>
        /// Mono's DataGridView drops the columns of a grid bound before its handle exists, so the
        /// page's grids get their handles as soon as the page is built.
        /// </summary>
        private static void CreateHandles(Control control)
        {
            if (control is DataGridView)
            {
                IntPtr handle = control.Handle;
            }
            foreach (Control child in control.Controls)
            {
                CreateHandles(child);
            }
        }

        private void GoNext()
        {
            if (!Current.OnElementDeactivate(ElementDeactivationDirection.Next))
            {
                return;
            }
            if (_current == _pages.Count - 1)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                ShowPage(_current + 1);
            }
        }

        private void ShowPage(int index)
        {
            if (_current >= 0)
            {
                Current.Visible = false;
            }
            _current = index;
            UIElementsBase page = Current;
            if (_preActivated.Add(page))
            {
                page.OnOneTimePreActivate();
            }
            _title.Text = _titles[index];
            _back.Enabled = index > 0;
            _next.Enabled = _cancel.Enabled = true;
            _next.Text = index == _pages.Count - 1 ? "&Finish" : "&Next >";
            page.Visible = true;
            page.BringToFront();
            page.OnElementActivate();
            _description.Text = page.Description;
        }

        public void SetClientSize(int width, int height) { ClientSize = new Size(width, height); }
        public void SetMinimumSize(int width, int height) { MinimumSize = SizeFromClientSize(new Size(width, height)); }

        /// <summary>Takes the icon of the given program file; the index is not used here.</summary>
        public void SetIconWithIndex(string path, int index)
        {
            try { Icon = Icon.ExtractAssociatedIcon(path); }
            catch (ArgumentException) { }
        }

        public DialogResult ShowDialog(IntPtr parentWindowHandle)
        {
            return ShowDialog(parentWindowHandle == IntPtr.Zero ? null : NativeWindow.FromHandle(parentWindowHandle));
        }

        private class Journal : IJournal
        {
            public string Title { get; set; } = string.Empty;
            public string CriteriaDescription { get; set; } = string.Empty;
            public string FilePath { get; set; } = string.Empty;
        }

        /// <summary>The framework's review page, filled from the working set's "IReviewPage".</summary>
        private class ReviewElement : UIElementsBase
        {
            private readonly DataGridView _grid = new DataGridView { Name = "reviewGrid", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoGenerateColumns = false, RowHeadersVisible = false };
            private readonly Label _count = new Label { Name = "reviewCount", Dock = DockStyle.Bottom, Height = 36 };
            private readonly Label _journal = new Label { Name = "reviewJournal", Dock = DockStyle.Bottom, Height = 20 };

            public ReviewElement(object workingSet) : base(workingSet)
            {
                Controls.Add(_grid);
                Controls.Add(_count);
                Controls.Add(_journal);
            }

            private IReviewPage Review { get { return (IReviewPage)WorkingSetReference().GetValue("IReviewPage"); } }

            public override bool OnElementActivate()
            {
                IReviewPage review = Review;
                string gridLabel;
                NameValueCollection columns;
                System.Data.DataView view = review.CriteriaSummaryGridData(out gridLabel, out columns);
                _grid.DataSource = null;
                _grid.Columns.Clear();
                foreach (string name in columns.AllKeys)
                {
                    _grid.Columns.Add(new DataGridViewTextBoxColumn { Name = name, DataPropertyName = name, HeaderText = columns[name] });
                }
                _grid.DataSource = view;
                Description = review.CriteriaDescription ?? gridLabel;
                _count.Text = string.Format("{0} {1}(s) selected.", review.NumberOfEntities, review.DataType);
                if (review.NumberOfEntities > review.RecommendedMax)
                {
                    _count.Text += string.Format(" More than {0} at once may take a long time.", review.RecommendedMax);
                }
                _journal.Text = "Journal: " + ((IJournal)WorkingSetReference().GetValue("IJournal")).FilePath;
                return true;
            }

            public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
            {
                return eDirection != ElementDeactivationDirection.Next || Review.Validate(WorkingSetReference());
            }
        }
    }
}
