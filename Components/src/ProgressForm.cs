using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BRARENIA.SPT.Widgets
{
	/// <summary>
	/// Small window that shows the progress of a long operation: a text and a progress bar.
	/// With autoprogress the bar moves by itself (for operations of unknown length, while the
	/// caller keeps the message loop running); with showcancel a Cancel button lets the user ask
	/// to stop (Cancelled).
	/// </summary>
	public class ProgressForm : System.Windows.Forms.Form
	{
		protected Label l_text;
		protected ProgressBar progressBar;
		private Button b_cancel;
		private Timer timer;
		private bool cancelled = false;

		public ProgressForm(Form owner, string text, bool showcancel, bool autoprogress)
			: this(text, 20, showcancel, autoprogress)
		{
			if (owner != null)
				this.Owner = owner;
		}

		protected ProgressForm(string text, int steps, bool showcancel, bool autoprogress)
		{
			l_text = new Label();
			progressBar = new ProgressBar();
			b_cancel = new Button();
			this.SuspendLayout();

			l_text.Location = new Point(12, 12);
			l_text.Size = new Size(336, 36);
			l_text.Text = text;

			progressBar.Location = new Point(12, 52);
			progressBar.Size = new Size(336, 18);
			progressBar.Minimum = 0;
			progressBar.Maximum = Math.Max(steps, 1);
			progressBar.Step = 1;

			b_cancel.Text = "Cancel";
			b_cancel.Location = new Point(273, 78);
			b_cancel.Size = new Size(75, 23);
			b_cancel.Visible = showcancel;
			b_cancel.Click += new EventHandler(b_cancel_Click);

			this.ClientSize = new Size(360, showcancel ? 110 : 82);
			this.Controls.AddRange(new Control[] { l_text, progressBar, b_cancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ControlBox = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = text;
			this.ResumeLayout(false);

			if (autoprogress)
			{
				timer = new Timer();
				timer.Interval = 100;
				timer.Tick += new EventHandler(timer_Tick);
				timer.Start();
			}
		}

		/// <summary>
		/// True once the user has pressed Cancel.
		/// </summary>
		protected bool Cancelled
		{
			get { return cancelled; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Centred on the owner, or on the screen without one.
			Rectangle area = (Owner != null) ? Owner.Bounds : Screen.PrimaryScreen.WorkingArea;
			this.Location = new Point(area.X + (area.Width - Width) / 2, area.Y + (area.Height - Height) / 2);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && timer != null)
			{
				timer.Stop();
				timer.Dispose();
				timer = null;
			}
			base.Dispose(disposing);
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			// The bar runs round: after the last step it starts again.
			if (progressBar.Value >= progressBar.Maximum)
				progressBar.Value = progressBar.Minimum;
			else
				progressBar.PerformStep();
		}

		private void b_cancel_Click(object sender, EventArgs e)
		{
			cancelled = true;
			b_cancel.Enabled = false;
		}
	}

	/// <summary>
	/// Progress window for an operation of a known number of steps: each setNextStep shows the
	/// step's text and moves the bar one step on.
	/// </summary>
	public class ProgressStepsForm : ProgressForm
	{
		private Label l_step;

		public ProgressStepsForm(string reason, int steps, bool showcancel, bool autoprogress)
			: base(reason, steps, showcancel, autoprogress)
		{
			l_step = new Label();
			l_step.Location = new Point(12, 32);
			l_step.Size = new Size(336, 18);
			l_text.Height = 18;
			this.Controls.Add(l_step);
		}

		/// <summary>
		/// Shows the next step. Returns false if the user has cancelled, true to go on.
		/// </summary>
		public bool setNextStep(string step)
		{
			l_step.Text = step;
			if (progressBar.Value < progressBar.Maximum)
				progressBar.PerformStep();
			// Lets the window repaint and take a click on Cancel.
			Application.DoEvents();
			return !Cancelled;
		}
	}
}
