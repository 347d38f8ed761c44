/*
 * Asks for one line of text in a modal dialog and returns it as an InputBoxResult. Show builds the
 * form, fills in the title, prompt and default text, and shows it nearly transparent. Load then
 * starts winPaintTimer, whose single tick makes the form opaque and activates it. Cancel gives OK
 * false with empty text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using XStart.Libraries.Languages;

namespace Lordero.Dialogs.InputBoxEx
{
	/// <summary>
	/// Result of InputBox.Show: OK is false on Cancel, Text is the text confirmed with OK.
	/// </summary>
	public class InputBoxResult
	{
		private bool ok;
		private string text;

		public bool OK
		{
			get
			{
				return ok;
			}
		}
		public string Text
		{
			get
			{
				return text;
			}
		}

		internal InputBoxResult(bool ok, string text)
		{
			this.ok = ok;
			this.text = text;
		}
	}

	/// <summary>
	/// Dialog that asks for one line of text.
	/// </summary>
	public class InputBox : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer winPaintTimer;
		private System.Windows.Forms.Label promptLabel;
		private System.Windows.Forms.TextBox textBox;
		protected System.Windows.Forms.Button cancelButton;
		protected System.Windows.Forms.Button okButton;

		LanguagesLib lang = new LanguagesLib();

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.winPaintTimer = new System.Windows.Forms.Timer(this.components);
			this.promptLabel = new System.Windows.Forms.Label();
			this.textBox = new System.Windows.Forms.TextBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// winPaintTimer
			// 
			this.winPaintTimer.Tick += new System.EventHandler(this.winPaintTimer_Tick);
			// 
			// promptLabel
			// 
			this.promptLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.promptLabel.Location = new System.Drawing.Point(16, 14);
			this.promptLabel.Name = "promptLabel";
			this.promptLabel.Size = new System.Drawing.Size(290, 16);
			this.promptLabel.TabIndex = 3;
			// 
			// textBox
			// 
			this.textBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBox.Location = new System.Drawing.Point(16, 34);
			this.textBox.Name = "textBox";
			this.textBox.Size = new System.Drawing.Size(290, 21);
			this.textBox.TabIndex = 0;
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cancelButton.CausesValidation = false;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cancelButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cancelButton.Location = new System.Drawing.Point(226, 70);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(80, 24);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			// 
			// okButton
			// 
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.okButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.okButton.Location = new System.Drawing.Point(138, 70);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(80, 24);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			// 
			// InputBox
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(322, 108);
			this.Controls.Add(this.promptLabel);
			this.Controls.Add(this.textBox);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InputBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.Load += new System.EventHandler(this.InputBox_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private InputBox()
		{
			InitializeComponent();

			// Replaces the designer's button captions with texts from LanguagesLib, so these lines
			// must follow InitializeComponent.
			okButton.Text = lang.Text("Ok");
			cancelButton.Text = lang.Text("Cancel");
		}

		private void winPaintTimer_Tick(object sender, EventArgs e)
		{
			// Stopping the timer first makes the tick run only once per showing.
			winPaintTimer.Stop();
			winPaintTimer.Enabled = false;
			this.Opacity = 1;
			Activate();
		}

		private void InputBox_Load(object sender, EventArgs e)
		{
			winPaintTimer.Enabled = true;
			winPaintTimer.Start();
		}

		/// <summary>
		/// Shows the dialog modally with prompt, title and the text preset to defaultText, and
		/// returns the text typed. On Cancel OK is false and Text is empty.
		/// </summary>
		public static InputBoxResult Show(string prompt, string title, string defaultText)
		{
			// The text is read before the using block disposes the form.
			using (InputBox inputBox = new InputBox())
			{
				inputBox.Text = title;
				inputBox.promptLabel.Text = prompt;
				inputBox.textBox.Text = defaultText;
				// Stays nearly invisible until the timer's first tick after Load.
				inputBox.Opacity = 0.001;

				// Enter reaches OK through AcceptButton, and Escape reaches Cancel through
				// CancelButton.
				if (inputBox.ShowDialog() == DialogResult.OK)
				{
					return new InputBoxResult(true, inputBox.textBox.Text);
				}
				return new InputBoxResult(false, "");
			}
		}
	}
}
