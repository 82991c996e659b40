/*
 * Prepares the destination folder on a background thread while a wait animation plays, then either
 * moves the wizard on or shows an error. OnElementActivate raises the disable events for Next,
 * Back and Cancel, starts the wait control and runs the BackgroundWorker. DoPreprocessing calls
 * Utilities.PrepareDestinationFolder; on any exception it clears _preprocessingOK and stores an
 * error text and title. PreprocessingFinished, raised when the worker completes, either raises
 * ClickNext or swaps the wait panel for the error panel and re-enables Cancel. OnElementDeactivate
 * gates navigation on the worker's state and on _preprocessingOK.
 */
namespace Sage.CRE.PJMoveJobsForms
{
    using Sage.Windows.Forms;
    using Sage.Windows.Forms.CRE;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using System.IO;

    public class PreprocessingPage : UIElementsBase, IClickNext, IEnableNavigationButtons
    {
        /// <summary>
        /// Written by DoPreprocessing on the worker thread and read only after the worker
        /// completes, by PreprocessingFinished and OnElementDeactivate.
        /// </summary>
        private bool _preprocessingOK = true;
        /// <summary>
        /// Error text and title kept by the worker and copied into the error controls by
        /// PreprocessingFinished.
        /// </summary>
        private string _errorText;
        private string _errorTitle;

        private IContainer components;

        /// <summary>
        /// Raised when preprocessing succeeds so that the wizard moves on to the next page.
        /// </summary>
        public event EventHandler ClickNext;
        /// <summary>
        /// Raised only through the null-checked helpers below, so the hosting wizard can switch its
        /// navigation buttons off while the worker runs and back on afterwards.
        /// </summary>
        public event EventHandler DisableNext; 
        public event EventHandler EnableNext;
        public event EventHandler DisableBack;
        public event EventHandler EnableBack;
        public event EventHandler DisableCancel;
        public event EventHandler EnableCancel;
        private Sage.Windows.Forms.Controls.WaitProgressControl _waitProgressControl;
        /// <summary>
        /// Its DoWork and RunWorkerCompleted handlers are wired in InitializeComponent.
        /// </summary>
        private System.ComponentModel.BackgroundWorker _preprocessingBackgroundWorker;
        /// <summary>
        /// The error panel and the wait panel share the same location and size; the error panel
        /// starts hidden, and PreprocessingFinished swaps which one is visible.
        /// </summary>
        private Panel _preprocessingErrorPanel;
        private TextBox _preprocessingErrorText;
        private Panel _waitProgressPanel;
        private Label _preprocessingErrorTitle;

        /// <summary>
        /// Required for Windows Form Designer support.
        /// </summary>
        /// <param name="workingSet">WorkingSet passed to the page.</param>
        public PreprocessingPage(object workingSet)
            : base(workingSet)
        {
            InitializeComponent();

            Sage.CRE.PJMoveJobsBusiness.StringRetriever stringRetriever = new Sage.CRE.PJMoveJobsBusiness.StringRetriever();
            // The three resource strings are handed to the wait control in this order: progress
            // string, progress image string, wait message.
            string[] controlStrings = new string[] 
            {
                stringRetriever.GetString(Sage.CRE.PJMoveJobsBusiness.StringRetriever.ResourceName.PreProcessing_ProgressString),
                stringRetriever.GetString(Sage.CRE.PJMoveJobsBusiness.StringRetriever.ResourceName.PreProcessing_progressImageString),
                stringRetriever.GetString(Sage.CRE.PJMoveJobsBusiness.StringRetriever.ResourceName.PreProcessing_WaitMessage)          
            };
            this._waitProgressControl.ControlText = controlStrings;
            this.Description = stringRetriever.GetString(Sage.CRE.PJMoveJobsBusiness.StringRetriever.ResourceName.PreProcessing_Description);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this._waitProgressControl = new Sage.Windows.Forms.Controls.WaitProgressControl();
            this._preprocessingBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this._preprocessingErrorPanel = new System.Windows.Forms.Panel();
            this._preprocessingErrorText = new System.Windows.Forms.TextBox();
            this._waitProgressPanel = new System.Windows.Forms.Panel();
            this._preprocessingErrorTitle = new System.Windows.Forms.Label();
            this._preprocessingErrorPanel.SuspendLayout();
            this._waitProgressPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _waitProgressControl
            // 
            this._waitProgressControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this._waitProgressControl.ControlText = new string[0];
            this._waitProgressControl.Location = new System.Drawing.Point(3, 3);
            this._waitProgressControl.Name = "_waitProgressControl";
            this._waitProgressControl.Size = new System.Drawing.Size(686, 297);
            this._waitProgressControl.TabIndex = 2;
            // 
            // _preprocessingBackgroundWorker
            // 
            this._preprocessingBackgroundWorker.WorkerSupportsCancellation = true;
            this._preprocessingBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DoPreprocessing);
            this._preprocessingBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.PreprocessingFinished);
            // 
            // _preprocessingErrorPanel
            // 
            this._preprocessingErrorPanel.Controls.Add(this._preprocessingErrorTitle);
            this._preprocessingErrorPanel.Controls.Add(this._preprocessingErrorText);
            this._preprocessingErrorPanel.Location = new System.Drawing.Point(3, 3);
            this._preprocessingErrorPanel.Name = "_preprocessingErrorPanel";
            this._preprocessingErrorPanel.Size = new System.Drawing.Size(692, 303);
            this._preprocessingErrorPanel.TabIndex = 3;
            this._preprocessingErrorPanel.Visible = false;
            // 
            // _preprocessingErrorText
            // 
            this._preprocessingErrorText.BackColor = System.Drawing.SystemColors.Window;
            this._preprocessingErrorText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._preprocessingErrorText.CausesValidation = false;
            this._preprocessingErrorText.Location = new System.Drawing.Point(67, 58);
            this._preprocessingErrorText.Multiline = true;
            this._preprocessingErrorText.Name = "_preprocessingErrorText";
            this._preprocessingErrorText.ReadOnly = true;
            this._preprocessingErrorText.ShortcutsEnabled = false;
            this._preprocessingErrorText.Size = new System.Drawing.Size(559, 196);
            this._preprocessingErrorText.TabIndex = 0;
            this._preprocessingErrorText.TabStop = false;
            this._preprocessingErrorText.Text = "Error text placeholder";
            this._preprocessingErrorText.Visible = false;
            // 
            // _waitProgressPanel
            // 
            this._waitProgressPanel.Controls.Add(this._waitProgressControl);
            this._waitProgressPanel.Location = new System.Drawing.Point(3, 3);
            this._waitProgressPanel.Name = "_waitProgressPanel";
            this._waitProgressPanel.Size = new System.Drawing.Size(692, 303);
            this._waitProgressPanel.TabIndex = 4;
            // 
            // _preprocessingErrorTitle
            // 
            this._preprocessingErrorTitle.AutoSize = true;
            this._preprocessingErrorTitle.CausesValidation = false;
            this._preprocessingErrorTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._preprocessingErrorTitle.Location = new System.Drawing.Point(64, 42);
            this._preprocessingErrorTitle.Name = "_preprocessingErrorTitle";
            this._preprocessingErrorTitle.Size = new System.Drawing.Size(129, 13);
            this._preprocessingErrorTitle.TabIndex = 3;
            this._preprocessingErrorTitle.Text = "Error title placeholder";
            this._preprocessingErrorTitle.Visible = false;
            // 
            // PreprocessingPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._waitProgressPanel);
            this.Controls.Add(this._preprocessingErrorPanel);
            this.Name = "PreprocessingPage";
            this.Size = new System.Drawing.Size(704, 325);
            this._preprocessingErrorPanel.ResumeLayout(false);
            this._preprocessingErrorPanel.PerformLayout();
            this._waitProgressPanel.ResumeLayout(false);
            this._waitProgressPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Whether to release resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Runs on the worker thread. Every catch keeps the error text and title, which
        /// PreprocessingFinished puts in the error label and text box on the UI thread.
        /// </summary>
        private void DoPreprocessing(object sender, DoWorkEventArgs e)
        {
            // The working set is read here on the worker thread and passed to
            // PrepareDestinationFolder.
            Sage.AOF.WorkingSet ws = WorkingSetReference();


            //Check Data Files Accesssibility
            //If check fails. ErrorMsg will be set
            try
            {
                // The specific catches below come before the general Exception catch, so custom
                // field, custom log and file accessibility failures each get their own message
                // instead of the generic destination folder one.
                Sage.CRE.PJMoveJobsBusiness.Utilities.PrepareDestinationFolder(ws);
            }
            catch (Sage.CRE.PJMoveJobsBusiness.MoveJobsCustomFieldsException)
            {
                _preprocessingOK = false;
                Sage.CRE.PJMoveJobsBusiness.StringRetriever stringRetriever = new Sage.CRE.PJMoveJobsBusiness.StringRetriever();

                this._errorText = stringRetriever.GetString(Sage.CRE.PJMoveJobsBusiness.StringRetriever.ResourceName.PreProcessing_CustomFieldExceptionMsg);
                this._errorTitle = stringRetriever.GetString(Sage.CRE.PJMoveJobsBusiness.StringRetriever.ResourceName.PreProcessing_CustomFieldExceptionTitle);
            }   
            catch (Sage.CRE.PJMoveJobsBusiness.MoveJobsCustomLogsException)
            {
                _preprocessingOK = false;
                Sage.CRE.PJMoveJobsBusiness.StringRetriever stringRetriever = new Sage.CRE.PJMoveJobsBusiness.StringRetriever();

                this._errorText = stringRetriever.GetString(Sage.CRE.PJMoveJobsBusiness.StringRetriever.ResourceName.PreProcessing_CustomLogExceptionMsg);
                this._errorTitle = stringRetriever.GetString(Sage.CRE.PJMoveJobsBusiness.StringRetriever.ResourceName.PreProcessing_CustomLogExceptionTitle);
            }
            catch (Sage.CRE.PJMoveJobsBusiness.MoveJobsPJFilesAccessibilityException fileEx)
            {
                _preprocessingOK = false;
                Sage.CRE.PJMoveJobsBusiness.StringRetriever stringRetriever = new Sage.CRE.PJMoveJobsBusiness.StringRetriever();

                // For file accessibility failures the text comes from the exception's own Message
                // and the title from resources; entries in the exception's Data can then change
                // both.
                this._errorText = fileEx.Message;
                this._errorTitle = stringRetriever.GetString(Sage.CRE.PJMoveJobsBusiness.StringRetriever.ResourceName.Notify_PJFilesAccessbility_Title);

                // Keys that are recognised: "ErrorTitle" replaces the title,
                // "PreProcessingPageAddition" is appended to the text, and "UnhandledError" writes
                // a diagnostic log entry. Entries with empty values are ignored. Example: a
                // Message of "Cannot open X." with an addition of " Close it." gives "Cannot open
                // X. Close it."
                if (null != fileEx.Data)
                {
                    foreach (DictionaryEntry de in fileEx.Data)
                    {
                        if ("ErrorTitle" == de.Key.ToString() && String.Empty != de.Value.ToString())
                        {
                            this._errorTitle = de.Value.ToString();
                        }
                        if ("PreProcessingPageAddition" == de.Key.ToString() && String.Empty != de.Value.ToString())
                        {
                            this._errorText = this._errorText + de.Value.ToString();
                        }
                        if ("UnhandledError" == de.Key.ToString() && String.Empty != de.Value.ToString())
                        {
                            Sage.Logging.LogEntry le = new Sage.Logging.LogEntry();
                            le.LogType = Sage.Logging.LogType.Diagnostic;
                            le.Severity = Sage.Logging.LogSeverity.Error;
                            le.Task = stringRetriever.GetString(Sage.CRE.PJMoveJobsBusiness.StringRetriever.ResourceName.AddInTitle);
                            le.Message = stringRetriever.GetString(Sage.CRE.PJMoveJobsBusiness.StringRetriever.ResourceName.MoveJobsFormLogErrorParsing);
                            le.Details = fileEx.ToString();
                            le.Create();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other exception gets the generic incorrect destination folder message, and
                // its full details are logged as a diagnostic error.
                _preprocessingOK = false;
                Sage.CRE.PJMoveJobsBusiness.StringRetriever stringRetriever = new Sage.CRE.PJMoveJobsBusiness.StringRetriever();

                this._errorText = stringRetriever.GetString(Sage.CRE.PJMoveJobsBusiness.StringRetriever.ResourceName.PreProcessing_DestinationFolderIncorrectMsg);
                this._errorTitle = stringRetriever.GetString(Sage.CRE.PJMoveJobsBusiness.StringRetriever.ResourceName.PreProcessing_DestinationFolderIncorrect);

                Sage.Logging.LogEntry le = new Sage.Logging.LogEntry();
                le.LogType = Sage.Logging.LogType.Diagnostic;
                le.Severity = Sage.Logging.LogSeverity.Error;
                le.Task = stringRetriever.GetString(Sage.CRE.PJMoveJobsBusiness.StringRetriever.ResourceName.AddInTitle);
                le.Message = stringRetriever.GetString(Sage.CRE.PJMoveJobsBusiness.StringRetriever.ResourceName.MoveJobsFormLogErrorParsing);
                le.Details = ex.ToString();
                le.Create();

            }
        }

        /// <summary>
        /// Raised by the BackgroundWorker after DoPreprocessing returns. The control changes here
        /// happen on the context that called RunWorkerAsync, not on the worker thread.
        /// </summary>
        private void PreprocessingFinished(object sender, RunWorkerCompletedEventArgs e)
        {
            //Stop the wait control
            this._waitProgressControl.Stop();

            //If preprocessing succeeded, go to the next page directly.
            //Otherwise, show the error.
            if (this._preprocessingOK)
            {
                // On success the wizard is moved on without the user pressing Next;
                // OnElementDeactivate still decides whether leaving is allowed.
                this.ClickNext.Invoke(this, new EventArgs());
            }
            else
            {
                // Next and Back stay disabled from activation, so re-enabling only Cancel leaves
                // the user on this page with the error shown.
                this._preprocessingErrorText.Text = this._errorText;
                this._preprocessingErrorTitle.Text = this._errorTitle;
                this._preprocessingErrorPanel.BringToFront();
                this._preprocessingErrorPanel.Visible = true;
                this._preprocessingErrorText.Visible = true;
                this._preprocessingErrorTitle.Visible = true;
                // The wait panel is hidden so that the error panel, brought to the front at the
                // same position, is the only content shown.
                this._waitProgressPanel.Visible = false;
                this._waitProgressControl.Visible = false;
                this.EnableCancelButton();
            }
        }

        private void EnableCancelButton()
        {
            if (this.EnableCancel != null)
            {
                this.EnableCancel(this, new EventArgs());
            }
        }

        /// <summary>
        /// Each event is raised only when something has subscribed to it, so the page also works
        /// without a host that listens.
        /// </summary>
        private void DisableNavigationButtons()
        {
            if (this.DisableNext != null)
            {
                this.DisableNext(this, new EventArgs());
            }
            if (this.DisableBack != null)
            {
                this.DisableBack(this, new EventArgs());
            }
            if (this.DisableCancel != null)
            {
                this.DisableCancel(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raised when the Page is activated.        
        /// </summary>
        /// <returns>True if activation succeeds or false if failure.</returns>
        public override bool OnElementActivate()
        {
            //Since the pre-processing is in the background thread, 
            //Need to disable the Back Button, so that user won't try to get back to the Destination Folder Page OR Function Page
            this.DisableNavigationButtons();

            
            this._waitProgressControl.Start();
            // RunWorkerAsync throws InvalidOperationException if the worker is still busy, so this
            // relies on the page not being activated again before the previous run has completed.
            this._preprocessingBackgroundWorker.RunWorkerAsync();

            return base.OnElementActivate();
        }

        /// <summary>
        /// Raised before the Page is deactivated.
        /// </summary>
        /// <param name="eDirection">Navigation button that was pressed to deactivate this Page</param>
        /// <returns>True if deactivation succeeds or false if failure.</returns>
        public override bool OnElementDeactivate(Sage.Windows.Forms.ElementDeactivationDirection eDirection)
        {
            // Back is always refused; any other direction is refused while the worker is busy or
            // after preprocessing failed, and only then does the base class decide.
            if (eDirection == Sage.Windows.Forms.ElementDeactivationDirection.Back)
            {
                return false;
            }
            else
            {
                if (this._preprocessingBackgroundWorker.IsBusy)
                {
                    return false;
                }
                else
                {
                    if (!this._preprocessingOK)
                    {
                        return false;
                    }
                }
            }

            return base.OnElementDeactivate(eDirection);
        }

    }
}
