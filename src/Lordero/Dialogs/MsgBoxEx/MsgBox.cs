using System;
using System.Drawing;
using System.Windows.Forms;
using XStart.Libraries.Languages;

namespace Lordero.Dialogs.MsgBoxEx
{
	/// <summary>
	/// Message box in the style of the other Lordero dialogs: the system icon, the message, an
	/// optional check box and the buttons. ShowDialog returns the result of the button pressed.
	/// </summary>
	public class MsgBox : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer winPaintTimer;
		private System.Windows.Forms.PictureBox iconBox;
		private System.Windows.Forms.Label textLabel;
		private System.Windows.Forms.CheckBox disableBox;
		protected System.Windows.Forms.Button okButton;
		protected System.Windows.Forms.Button yesButton;
		protected System.Windows.Forms.Button noButton;
		protected System.Windows.Forms.Button proxyButton;

		LanguagesLib lang = new LanguagesLib();

		/// <summary>
		/// The state of the check box added by the constructor with a check box caption.
		/// </summary>
		public bool DisableWindow
		{
			get { return disableBox.Checked; }
		}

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
			this.iconBox = new System.Windows.Forms.PictureBox();
			this.textLabel = new System.Windows.Forms.Label();
			this.disableBox = new System.Windows.Forms.CheckBox();
			this.okButton = new System.Windows.Forms.Button();
			this.yesButton = new System.Windows.Forms.Button();
			this.noButton = new System.Windows.Forms.Button();
			this.proxyButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.iconBox)).BeginInit();
			this.SuspendLayout();
			// 
			// winPaintTimer
			// 
			this.winPaintTimer.Tick += new System.EventHandler(this.winPaintTimer_Tick);
			// 
			// iconBox
			// 
			this.iconBox.Location = new System.Drawing.Point(20, 20);
			this.iconBox.Name = "iconBox";
			this.iconBox.Size = new System.Drawing.Size(32, 32);
			this.iconBox.TabIndex = 5;
			this.iconBox.TabStop = false;
			// 
			// textLabel
			// 
			this.textLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textLabel.Location = new System.Drawing.Point(66, 20);
			this.textLabel.Name = "textLabel";
			this.textLabel.Size = new System.Drawing.Size(320, 32);
			this.textLabel.TabIndex = 6;
			// 
			// disableBox
			// 
			this.disableBox.AutoSize = true;
			this.disableBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.disableBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.disableBox.Location = new System.Drawing.Point(66, 64);
			this.disableBox.Name = "disableBox";
			this.disableBox.TabIndex = 4;
			this.disableBox.UseVisualStyleBackColor = true;
			this.disableBox.Visible = false;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(80, 24);
			this.okButton.TabIndex = 0;
			this.okButton.Text = "OK";
			this.okButton.Visible = false;
			// 
			// yesButton
			// 
			this.yesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.yesButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.yesButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.yesButton.Name = "yesButton";
			this.yesButton.Size = new System.Drawing.Size(80, 24);
			this.yesButton.TabIndex = 1;
			this.yesButton.Text = "Yes";
			this.yesButton.Visible = false;
			// 
			// noButton
			// 
			this.noButton.DialogResult = System.Windows.Forms.DialogResult.No;
			this.noButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.noButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.noButton.Name = "noButton";
			this.noButton.Size = new System.Drawing.Size(80, 24);
			this.noButton.TabIndex = 2;
			this.noButton.Text = "No";
			this.noButton.Visible = false;
			// 
			// proxyButton
			// 
			this.proxyButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.proxyButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.proxyButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.proxyButton.Name = "proxyButton";
			this.proxyButton.Size = new System.Drawing.Size(120, 24);
			this.proxyButton.TabIndex = 3;
			this.proxyButton.Text = "Proxy Settings";
			this.proxyButton.Visible = false;
			// 
			// MsgBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(406, 112);
			this.Controls.Add(this.iconBox);
			this.Controls.Add(this.textLabel);
			this.Controls.Add(this.disableBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.yesButton);
			this.Controls.Add(this.noButton);
			this.Controls.Add(this.proxyButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MsgBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.TopMost = true;
			this.Load += new System.EventHandler(this.MsgBox_Load);
			((System.ComponentModel.ISupportInitialize)(this.iconBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// An empty box that is never shown; callers keep it as the initial value of a field.
		/// </summary>
		public MsgBox()
		{
			InitializeComponent();
		}

		/// <summary>
		/// A box with OK, or with Yes and No.
		/// </summary>
		public MsgBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool parentVisible)
		{
			InitializeComponent();
			Prepare(text, caption, ButtonsOf(buttons), icon, parentVisible, null);
		}

		/// <summary>
		/// A box with OK, or with Yes and No, and a check box with the caption checkBoxText whose
		/// state is read from DisableWindow.
		/// </summary>
		public MsgBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool parentVisible, string checkBoxText)
		{
			InitializeComponent();
			Prepare(text, caption, ButtonsOf(buttons), icon, parentVisible, checkBoxText);
		}

		/// <summary>
		/// A box with OK and, when showProxyButton is true, a Proxy Settings button that returns
		/// DialogResult.Cancel.
		/// </summary>
		public MsgBox(string text, string caption, bool showProxyButton, MessageBoxIcon icon, bool parentVisible)
		{
			InitializeComponent();
			Button[] shown;
			if (showProxyButton)
			{
				shown = new Button[] { okButton, proxyButton };
			}
			else
			{
				shown = new Button[] { okButton };
			}
			Prepare(text, caption, shown, icon, parentVisible, null);
		}

		private Button[] ButtonsOf(MessageBoxButtons buttons)
		{
			if (buttons == MessageBoxButtons.YesNo)
			{
				return new Button[] { yesButton, noButton };
			}
			return new Button[] { okButton };
		}

		/// <summary>
		/// Sets the texts and the icon, and sizes the form to the message: the text wraps at 320
		/// pixels, the check box (when checkBoxText is not null) sits below it, and the buttons are
		/// centred in a row at the bottom.
		/// </summary>
		private void Prepare(string text, string caption, Button[] buttons, MessageBoxIcon icon, bool parentVisible, string checkBoxText)
		{
			this.Text = caption;
			textLabel.Text = text;
			okButton.Text = lang.Text("Ok");
			yesButton.Text = lang.Text("Yes");
			noButton.Text = lang.Text("No");
			proxyButton.Text = lang.Text("ProxySettings");

			// Warning and Information have the same values as Exclamation and Asterisk.
			switch (icon)
			{
				case MessageBoxIcon.Question:
					iconBox.Image = SystemIcons.Question.ToBitmap();
					break;
				case MessageBoxIcon.Exclamation:
					iconBox.Image = SystemIcons.Exclamation.ToBitmap();
					break;
				case MessageBoxIcon.Asterisk:
					iconBox.Image = SystemIcons.Asterisk.ToBitmap();
					break;
			}

			Size textSize = TextRenderer.MeasureText(text, textLabel.Font, new Size(320, 0), TextFormatFlags.WordBreak);
			textLabel.Size = new Size(textSize.Width + 4, textSize.Height + 2);
			// A short message is centred on the icon; a longer one starts at the icon's top.
			if (textLabel.Height < 32)
			{
				textLabel.Top = 20 + (32 - textLabel.Height) / 2;
			}
			int top = Math.Max(52, textLabel.Bottom) + 14;
			int width = textLabel.Right + 20;

			if (checkBoxText != null)
			{
				disableBox.Text = checkBoxText;
				disableBox.Visible = true;
				disableBox.Top = top;
				top = disableBox.Bottom + 10;
				width = Math.Max(width, disableBox.Right + 20);
			}

			int rowWidth = -8;
			foreach (Button button in buttons)
			{
				rowWidth += button.Width + 8;
			}
			width = Math.Max(width, rowWidth + 40);
			int left = (width - rowWidth) / 2;
			foreach (Button button in buttons)
			{
				button.Location = new Point(left, top);
				button.Visible = true;
				left += button.Width + 8;
			}
			this.ClientSize = new Size(width, top + 24 + 14);

			// The form starts almost transparent. The timer started in Load shows it at full
			// opacity on its first tick.
			this.Opacity = 0.001;
			if (parentVisible)
			{
				this.StartPosition = FormStartPosition.CenterParent;
			}
			else
			{
				this.StartPosition = FormStartPosition.CenterScreen;
			}
		}

		private void winPaintTimer_Tick(object sender, EventArgs e)
		{
			// The timer is stopped on the first tick, so the fade-in runs only once.
			winPaintTimer.Stop();
			winPaintTimer.Enabled = false;
			this.Opacity = 1;
			Activate();
		}

		private void MsgBox_Load(object sender, EventArgs e)
		{
			winPaintTimer.Enabled = true;
			winPaintTimer.Start();
		}
	}
}
