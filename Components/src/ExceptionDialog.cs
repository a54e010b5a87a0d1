/*
 * Builds a fixed-size error window entirely in code: a label with the exception's message, a
 * read-only box with the version strings and the full exception text, and Help, Continue and Quit
 * buttons. The Continue and Quit buttons carry their dialog results, so clicking either closes a
 * dialog shown with ShowDialog without any click handler. Help is the only button with a handler,
 * and it opens the help given by helpNamespace.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BRARENIA.SPT.Widgets
{
	/// <summary>
	/// Shows an exception nobody handled, with the versions of the program's parts, so the user
	/// can report it. Continue closes with OK; Quit closes with Cancel, on which the caller ends
	/// the program.
	/// </summary>
	public class ExceptionDialog : System.Windows.Forms.Form
	{
		private string helpNamespace;

		public ExceptionDialog(Exception exception, string controllerVersion, string clientVersion, string fpgaVersions, string helpNamespace, string guiVersion)
		{
			this.helpNamespace = helpNamespace;

			Label l_message = new Label();
			TextBox tb_details = new TextBox();
			Button b_continue = new Button();
			Button b_quit = new Button();
			Button b_help = new Button();
			this.SuspendLayout();

			l_message.Location = new Point(12, 12);
			l_message.Size = new Size(456, 40);
			// A null exception still gives a dialog, just with an empty message here and no
			// exception text below.
			l_message.Text = "An unexpected error occurred: " + ((exception != null) ? exception.Message : "") +
				"\nContinue to go on working, or Quit to end the program.";

			tb_details.Location = new Point(12, 56);
			tb_details.Size = new Size(456, 200);
			tb_details.Multiline = true;
			tb_details.ReadOnly = true;
			tb_details.ScrollBars = ScrollBars.Both;
			tb_details.WordWrap = false;
			// The exception text first turns every "\r\n" into "\n", then every "\n" into "\r\n",
			// so both kinds of line end become "\r\n", which the multiline TextBox needs to break
			// lines; a single replace would turn "\r\n" into "\r\r\n".
			tb_details.Text =
				"GUI version: " + guiVersion + "\r\n" +
				"Controller framework version: " + controllerVersion + "\r\n" +
				"Client framework version: " + clientVersion + "\r\n" +
				"FPGA versions: " + fpgaVersions + "\r\n\r\n" +
				((exception != null) ? exception.ToString().Replace("\r\n", "\n").Replace("\n", "\r\n") : "");

			b_help.Text = "Help";
			b_help.Size = new Size(75, 23);
			b_help.Location = new Point(12, 266);
			// Disabled for a null or empty namespace, so b_help_Click only runs with a namespace
			// to show.
			b_help.Enabled = (helpNamespace != null && helpNamespace.Length > 0);
			b_help.Click += new EventHandler(b_help_Click);

			b_continue.Text = "Continue";
			b_continue.DialogResult = DialogResult.OK;
			b_continue.Size = new Size(75, 23);
			b_continue.Location = new Point(312, 266);

			b_quit.Text = "Quit";
			b_quit.DialogResult = DialogResult.Cancel;
			b_quit.Size = new Size(75, 23);
			b_quit.Location = new Point(393, 266);

			this.Controls.AddRange(new Control[] { l_message, tb_details, b_help, b_continue, b_quit });
			this.AcceptButton = b_continue;
			this.ClientSize = new Size(480, 301);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Error";
			this.ResumeLayout(false);
		}

		private void b_help_Click(object sender, EventArgs e)
		{
			Help.ShowHelp(this, helpNamespace);
		}
	}
}
