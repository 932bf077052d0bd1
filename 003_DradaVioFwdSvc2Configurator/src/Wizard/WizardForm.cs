/*
 * Keeps three step controls over the same WatchedItem and swaps one at a time into pStep; ShowStep
 * sets _current, the headers and the buttons. Steps report button wishes through
 * ButtonStateChanged, and the form stores them per step in _backAllowed and _nextAllowed.
 * UpdateButtons applies them only when the sender is the step on show. Automatic validation is off
 * and Back and Cancel cause none, so ValidateStep is the only check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DradaVio.FwdSvc2.Configurator.Config;

namespace DradaVio.FwdSvc2.Configurator.Wizard
{
    /// <summary>
    /// Hosts the wizard steps over one watched item: the folder (step 1), the changes watched
    /// (step 2) and the file masks (step 3). Next and Finish run the current step's validation
    /// first. In New mode Finish is offered on the last step; in Edit mode on every step whose
    /// input is complete.
    /// </summary>
    public class WizardForm : Form
    {
        #region Fields...
        private readonly WizardStepControl[] _steps;
        private readonly WizardMode _mode;
        private int _current = -1;
        /// <summary>
        /// These arrays are indexed like _steps. They start as set in the constructor and change
        /// only through ButtonStateChanged.
        /// </summary>
        private readonly bool[] _backAllowed;
        private readonly bool[] _nextAllowed;

        private Panel pHeader;
        private Label lHeader;
        private Label lSubHeader;
        private Panel pStep;
        private Button btnBack;
        private Button btnNext;
        private Button btnFinish;
        private Button btnCancel;
        #endregion

        #region Construction and disposition...
        internal WizardForm(WizardMode mode, WatchedItem item)
        {
            _mode = mode;
            InitializeComponent();
            Text = SR.GetString(mode == WizardMode.New ? "Wizard_TitleNew" : "Wizard_TitleEdit");
            // Every step gets the same item, so edits made on one step are in place when another
            // is shown and when the caller reads the item after OK.
            _steps = new WizardStepControl[] { new WizardStep1(), new WizardStep2(), new WizardStep3() };
            // Step 1 starts with Back off, since nothing precedes it. Next starts enabled
            // everywhere until a step reports otherwise.
            _backAllowed = new bool[] { false, true, true };
            _nextAllowed = new bool[] { true, true, true };
            foreach (WizardStepControl step in _steps)
            {
                step.Mode = mode;
                step.DataSource = item;
                step.Dock = DockStyle.Fill;
                step.ButtonStateChanged += OnButtonStateChanged;
            }
            // This comes last because ShowStep needs _steps and both arrays filled.
            ShowStep(0);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (WizardStepControl step in _steps)
                {
                    step.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Implementation...
        private void ShowStep(int index)
        {
            _current = index;
            WizardStepControl step = _steps[index];
            // Only the current step is a child of pStep. The others stay alive and bound, which is
            // why Dispose disposes every step itself.
            pStep.Controls.Clear();
            pStep.Controls.Add(step);
            lHeader.Text = step.Header;
            lSubHeader.Text = step.SubHeader;
            UpdateButtons(null);
            step.Focus();
        }

        /// <summary>
        /// Each step keeps the Back and Next states it last asked for (a step reports them when
        /// loaded and when its input changes); Finish follows Next unless the step sets it.
        /// </summary>
        private void UpdateButtons(bool? finish)
        {
            bool last = _current == _steps.Length - 1;
            btnBack.Enabled = _backAllowed[_current];
            btnNext.Enabled = _nextAllowed[_current] && !last;
            // In New mode with Next allowed, Finish is off on step 2 and on for step 3. In Edit
            // mode Finish follows Next on any step. A non-null finish from the step overrides both
            // cases.
            btnFinish.Enabled = finish.HasValue ? finish.Value : (last || _mode == WizardMode.Edit) && _nextAllowed[_current];
        }

        private void OnButtonStateChanged(object sender, WizardButtonsEventArgs e)
        {
            // The sender's position in _steps picks which stored states change.
            int index = Array.IndexOf(_steps, sender);
            if (e.Back.HasValue)
            {
                _backAllowed[index] = e.Back.Value;
            }
            if (e.Next.HasValue)
            {
                _nextAllowed[index] = e.Next.Value;
            }
            // A hidden step's Back and Next wishes take effect when it is next shown; its Finish
            // wish is not stored.
            if (index == _current)
            {
                UpdateButtons(e.Finish);
            }
        }

        private void OnBackClick(object sender, EventArgs e)
        {
            // Back runs no validation, so a step with invalid input can still be left backwards.
            ShowStep(_current - 1);
        }

        private void OnNextClick(object sender, EventArgs e)
        {
            // When validation fails, the step stays shown and ValidateStep has focused the control
            // it named.
            if (_steps[_current].ValidateStep())
            {
                ShowStep(_current + 1);
            }
        }

        private void OnFinishClick(object sender, EventArgs e)
        {
            if (_steps[_current].ValidateStep())
            {
                // Setting DialogResult on the modal form closes it, and ShowDialog returns OK.
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// AutoValidate is disabled so that focus changes do not validate; only ValidateStep does.
        /// </summary>
        private void InitializeComponent()
        {
            pHeader = new Panel();
            lHeader = new Label();
            lSubHeader = new Label();
            pStep = new Panel();
            btnBack = new Button();
            btnNext = new Button();
            btnFinish = new Button();
            btnCancel = new Button();
            pHeader.SuspendLayout();
            SuspendLayout();
            // pHeader
            pHeader.BackColor = SystemColors.Window;
            pHeader.Controls.Add(lSubHeader);
            pHeader.Controls.Add(lHeader);
            pHeader.Dock = DockStyle.Top;
            pHeader.Height = 56;
            pHeader.Name = "pHeader";
            // lHeader
            lHeader.Font = new Font(Font, FontStyle.Bold);
            lHeader.Location = new Point(12, 8);
            lHeader.Size = new Size(490, 18);
            lHeader.Name = "lHeader";
            // lSubHeader
            lSubHeader.Location = new Point(24, 28);
            lSubHeader.Size = new Size(478, 26);
            lSubHeader.Name = "lSubHeader";
            // pStep
            pStep.Location = new Point(12, 64);
            pStep.Size = new Size(496, 250);
            pStep.Name = "pStep";
            // btnBack
            btnBack.Location = new Point(190, 326);
            btnBack.Size = new Size(75, 23);
            btnBack.Text = "< &Back";
            btnBack.Name = "btnBack";
            btnBack.CausesValidation = false;
            btnBack.Click += OnBackClick;
            // btnNext
            btnNext.Location = new Point(271, 326);
            btnNext.Size = new Size(75, 23);
            btnNext.Text = "&Next >";
            btnNext.Name = "btnNext";
            btnNext.Click += OnNextClick;
            // btnFinish
            btnFinish.Location = new Point(352, 326);
            btnFinish.Size = new Size(75, 23);
            btnFinish.Text = "&Finish";
            btnFinish.Name = "btnFinish";
            btnFinish.Click += OnFinishClick;
            // btnCancel
            btnCancel.Location = new Point(433, 326);
            btnCancel.Size = new Size(75, 23);
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.CausesValidation = false;
            btnCancel.Name = "btnCancel";
            // WizardForm
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoValidate = AutoValidate.Disable;
            CancelButton = btnCancel;
            ClientSize = new Size(520, 361);
            Controls.Add(pStep);
            Controls.Add(pHeader);
            Controls.Add(btnBack);
            Controls.Add(btnNext);
            Controls.Add(btnFinish);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "WizardForm";
            pHeader.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
