/*
 * Loads the user's proxy choice from the registry key at var.Path.ProgramKey, shows it in a
 * checkbox, two radio buttons and address and port fields, and writes it back when OK is clicked.
 * The constructor reads an int mode from "Proxy Settings" and a host:port string from "Proxy
 * Address", fills the controls, then calls CheckFieldStatus so each control's enabled state
 * matches the loaded mode. Every click on the checkbox or a radio button calls CheckFieldStatus
 * again. The form starts almost transparent, and the first timer tick makes it opaque.
 */
#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using XStart.Libraries.Languages;
using XStart.Libraries.Variables;

#endregion

namespace Lordero.Dialogs.ProxyBoxEx
{
    public class ProxyBox : System.Windows.Forms.Form
    {
		LanguagesLib lang = new LanguagesLib();
		VariablesLib var = new VariablesLib();
		
        public ProxyBox(bool parentVisible)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            
            // The form stays almost invisible until winPaintTimer_Tick sets Opacity to 1.
            this.Opacity = 0.001;
			this.Text = lang.Text("ProxySettings");
			enableProxy.Text = lang.Text("EnableProxySettings");
			browserProxy.Text = lang.Text("UseBrowserSettings");
			httpProxy.Text = lang.Text("UseHTTPProxyI");
			addressLabel.Text = lang.Text("AddressIPI");
			portLabel.Text = lang.Text("PortI");
			okButton.Text = lang.Text("Ok");
			cancelButton.Text = lang.Text("Cancel");
				
            
			// Read registry
			Microsoft.Win32.RegistryKey regKey;
			// OpenSubKey returns null when the key is missing, so the reads below throw and their
			// empty catches keep the defaults.
			regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey);
			
			// -1 marks "not read": a missing key, a missing value or a non-int value all leave it
			// at -1, and the switch treats that like 0.
			int proxySettings = -1;
			try { proxySettings = (int)regKey.GetValue("Proxy Settings"); }
			catch {}
			
			string proxyAddress = "";
			string proxyPort = "";
			try 
			{ 
				string proxyString = "";
	            if ((string)regKey.GetValue("Proxy Address") != null) {
	                proxyString = (string)regKey.GetValue("Proxy Address");
	            }
	            
	            proxyAddress = proxyString.Substring(0, proxyString.IndexOf(':'));
	            proxyPort = proxyString.Substring(proxyAddress.Length + 1);
			}
			catch {}
			if (regKey != null) regKey.Close();
			
			// Initialize Proxy settings:
			addressProxy.Text = proxyAddress;
			portProxy.Text = proxyPort;
			   
			// Enable proxy settings:
			switch( proxySettings )
			{
				case -1:
				case 0:
	                enableProxy.Checked = false;
					break;
				case 1:
	                enableProxy.Checked = true;
	                browserProxy.Checked = true;
					break;
				case 2:
	                enableProxy.Checked = true;
	                httpProxy.Checked = true;
					break;
			}
			// This runs after the checked states are set, so the enabled states follow the loaded
			// mode.
			CheckFieldStatus();
			
            if (parentVisible) {
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            } else {
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            }
            
			winPaintTimer.Enabled = true;
			winPaintTimer.Start();
			
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components; // Required designer variable.
        
        private System.Windows.Forms.RadioButton browserProxy;
        private System.Windows.Forms.RadioButton httpProxy;
        private System.Windows.Forms.TextBox addressProxy;
        private System.Windows.Forms.TextBox portProxy;
        private System.Windows.Forms.CheckBox enableProxy;
        protected System.Windows.Forms.Button cancelButton;
        protected System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Label addressLabel;
        private System.Windows.Forms.Label portLabel;
		private System.Windows.Forms.Timer winPaintTimer;

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.browserProxy = new System.Windows.Forms.RadioButton();
			this.httpProxy = new System.Windows.Forms.RadioButton();
			this.addressProxy = new System.Windows.Forms.TextBox();
			this.addressLabel = new System.Windows.Forms.Label();
			this.portLabel = new System.Windows.Forms.Label();
			this.portProxy = new System.Windows.Forms.TextBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.enableProxy = new System.Windows.Forms.CheckBox();
			this.winPaintTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// browserProxy
			// 
			this.browserProxy.Checked = true;
			this.browserProxy.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.browserProxy.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.browserProxy.Location = new System.Drawing.Point(16, 48);
			this.browserProxy.Name = "browserProxy";
			this.browserProxy.Size = new System.Drawing.Size(360, 24);
			this.browserProxy.TabIndex = 3;
			this.browserProxy.TabStop = true;
			this.browserProxy.Text = "Use the Browser Settings";
			this.browserProxy.Click += new System.EventHandler(this.browserProxy_Click);
			// 
			// httpProxy
			// 
			this.httpProxy.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.httpProxy.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.httpProxy.Location = new System.Drawing.Point(16, 80);
			this.httpProxy.Name = "httpProxy";
			this.httpProxy.Size = new System.Drawing.Size(360, 24);
			this.httpProxy.TabIndex = 4;
			this.httpProxy.Text = "Use HTTP Proxy:";
			this.httpProxy.Click += new System.EventHandler(this.httpProxy_Click);
			// 
			// addressProxy
			// 
			this.addressProxy.Enabled = false;
			this.addressProxy.Location = new System.Drawing.Point(64, 110);
			this.addressProxy.Name = "addressProxy";
			this.addressProxy.Size = new System.Drawing.Size(184, 20);
			this.addressProxy.TabIndex = 5;
			// 
			// addressLabel
			// 
			this.addressLabel.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.addressLabel.Location = new System.Drawing.Point(8, 112);
			this.addressLabel.Name = "addressLabel";
			this.addressLabel.Size = new System.Drawing.Size(56, 16);
			this.addressLabel.TabIndex = 4;
			this.addressLabel.Text = "Address:";
			this.addressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// portLabel
			// 
			this.portLabel.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.portLabel.Location = new System.Drawing.Point(256, 112);
			this.portLabel.Name = "portLabel";
			this.portLabel.Size = new System.Drawing.Size(48, 16);
			this.portLabel.TabIndex = 6;
			this.portLabel.Text = "Port:";
			this.portLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// portProxy
			// 
			this.portProxy.Enabled = false;
			this.portProxy.Location = new System.Drawing.Point(304, 110);
			this.portProxy.Name = "portProxy";
			this.portProxy.Size = new System.Drawing.Size(72, 20);
			this.portProxy.TabIndex = 6;
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cancelButton.CausesValidation = false;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cancelButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cancelButton.Location = new System.Drawing.Point(201, 152);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(80, 24);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// okButton
			// 
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.okButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.okButton.Location = new System.Drawing.Point(113, 152);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(80, 24);
			this.okButton.TabIndex = 0;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// enableProxy
			// 
			this.enableProxy.Checked = true;
			this.enableProxy.CheckState = System.Windows.Forms.CheckState.Checked;
			this.enableProxy.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.enableProxy.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.enableProxy.Location = new System.Drawing.Point(16, 16);
			this.enableProxy.Name = "enableProxy";
			this.enableProxy.Size = new System.Drawing.Size(360, 16);
			this.enableProxy.TabIndex = 2;
			this.enableProxy.Text = "Enable Proxy Settings";
			this.enableProxy.Click += new System.EventHandler(this.enableProxy_Click);
			// 
			// winPaintTimer
			// 
			this.winPaintTimer.Tick += new System.EventHandler(this.winPaintTimer_Tick);
			// 
			// ProxyBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(394, 190);
			this.Controls.Add(this.enableProxy);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.portLabel);
			this.Controls.Add(this.portProxy);
			this.Controls.Add(this.addressProxy);
			this.Controls.Add(this.addressLabel);
			this.Controls.Add(this.httpProxy);
			this.Controls.Add(this.browserProxy);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProxyBox";
			this.ShowInTaskbar = false;
			this.Text = "Proxy Settings";
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion
		
		
		/// <summary>
		/// The timer does its work on the first tick: it stops itself, makes the form fully opaque
		/// and brings it to the front.
		/// </summary>
		private void winPaintTimer_Tick(object sender, System.EventArgs e)
		{
			winPaintTimer.Stop();
			winPaintTimer.Enabled = false;
			this.Opacity = 1;
			this.Activate();
		}
		
		
		/// <summary>
		/// The radio buttons are enabled only while enableProxy is checked. The text fields are
		/// enabled only when both enableProxy and httpProxy are checked, so mode 1 enables the
		/// radios but keeps the fields disabled.
		/// </summary>
		private void CheckFieldStatus()
		{
			if (enableProxy.Checked)
			{
                browserProxy.Enabled = true;
                httpProxy.Enabled = true;
			}
			else
			{
                browserProxy.Enabled = false;
                httpProxy.Enabled = false;
			}
			
			if (httpProxy.Checked && enableProxy.Checked)
			{
			    addressProxy.Enabled = true;
			    portProxy.Enabled = true;
			}
			else
			{
			    addressProxy.Enabled = false;
			    portProxy.Enabled = false;
			}
		}


        private void enableProxy_Click(object sender, System.EventArgs e)
        {
			CheckFieldStatus();
        }

        private void browserProxy_Click(object sender, System.EventArgs e)
        {
			CheckFieldStatus();
        }
        
        private void httpProxy_Click(object sender, System.EventArgs e)
        {
			CheckFieldStatus();
        }
        
        /// <summary>
        /// Values 1 and 2 match the constructor's switch. The address is saved only when the proxy
        /// is enabled, joined as address + ":" + port, so two empty fields store ":". A missing key
        /// or a denied write is swallowed, and the dialog still closes.
        /// </summary>
        private void okButton_Click(object sender, System.EventArgs e)
        {
			// Save Settings
			try
			{
				Microsoft.Win32.RegistryKey regKey;
				regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true);
	
		        if(this.enableProxy.Checked) 
				{
		            regKey.SetValue("Proxy Address", 
		            				this.addressProxy.Text + ":" + this.portProxy.Text);
		            
		            if(browserProxy.Checked)
		                regKey.SetValue("Proxy Settings", 1);
		            else
		                regKey.SetValue("Proxy Settings", 2);
		        }
		        else
		            regKey.SetValue("Proxy Settings", 0);
		        regKey.Close();
	        }
	        catch {}
		        
        	this.Close();
        }

        /// <summary>
        /// Closes without writing anything to the registry.
        /// </summary>
        private void cancelButton_Click(object sender, System.EventArgs e)
        {
			this.Close();
        }

    } // end of the ProxyBox class
} // end of the ProxyBoxEx namespace
