namespace Lordero.Dialogs.ThemeBoxEx
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    
    public partial class ThemeBox : Form
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Panel bottom_pl;
        private System.Windows.Forms.Panel bottomRight_pl;
        private System.Windows.Forms.Panel top_pl;
        private System.Windows.Forms.Panel left_pl;
        private System.Windows.Forms.Panel right_pl;
        private System.Windows.Forms.Panel combo_pl;
        private System.Windows.Forms.Panel image_pl;

        private System.Windows.Forms.Panel top_center_pl;
        private Lordero.Components.ComboBoxEx.ComboBoxEx groupBox;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.PictureBox pictureBoxDefault;
        private System.Windows.Forms.PictureBox pictureBoxCustom;
        private System.Windows.Forms.PictureBox pictureBoxNA;
        private System.Windows.Forms.Timer winPaintTimer;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Label phraseLabel;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.LinkLabel linkLabel;
        private System.Windows.Forms.Panel panel1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ThemeBox));
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.linkLabel = new System.Windows.Forms.LinkLabel();
            this.bottom_pl = new System.Windows.Forms.Panel();
            this.bottomRight_pl = new System.Windows.Forms.Panel();
            this.deleteButton = new System.Windows.Forms.Button();
            this.top_pl = new System.Windows.Forms.Panel();
            this.phraseLabel = new System.Windows.Forms.Label();
            this.left_pl = new System.Windows.Forms.Panel();
            this.right_pl = new System.Windows.Forms.Panel();
            this.combo_pl = new System.Windows.Forms.Panel();
            this.groupBox = new Lordero.Components.ComboBoxEx.ComboBoxEx();
            this.image_pl = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBoxDefault = new System.Windows.Forms.PictureBox();
            this.pictureBoxCustom = new System.Windows.Forms.PictureBox();
            this.pictureBoxNA = new System.Windows.Forms.PictureBox();
            this.top_center_pl = new System.Windows.Forms.Panel();
            this.infoLabel = new System.Windows.Forms.Label();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.winPaintTimer = new System.Windows.Forms.Timer(this.components);
            this.bottom_pl.SuspendLayout();
            this.bottomRight_pl.SuspendLayout();
            this.top_pl.SuspendLayout();
            this.combo_pl.SuspendLayout();
            this.image_pl.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDefault)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCustom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNA)).BeginInit();
            this.top_center_pl.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.cancelButton.AutoSize = true;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cancelButton.Location = new System.Drawing.Point(104, 12);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(88, 24);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.okButton.AutoSize = true;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.okButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.okButton.Location = new System.Drawing.Point(10, 12);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(88, 24);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            // 
            // linkLabel
            // 
            this.linkLabel.AutoSize = true;
            this.linkLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabel.Location = new System.Drawing.Point(0, 16);
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.Size = new System.Drawing.Size(81, 13);
            this.linkLabel.TabIndex = 3;
            this.linkLabel.TabStop = true;
            this.linkLabel.Text = "Download more";
            this.linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
            // 
            // bottom_pl
            // 
            this.bottom_pl.Controls.Add(this.bottomRight_pl);
            this.bottom_pl.Controls.Add(this.linkLabel);
            this.bottom_pl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottom_pl.Location = new System.Drawing.Point(16, 374);
            this.bottom_pl.Name = "bottom_pl";
            this.bottom_pl.Size = new System.Drawing.Size(486, 48);
            this.bottom_pl.TabIndex = 106;
            // 
            // bottomRight_pl
            // 
            this.bottomRight_pl.Controls.Add(this.cancelButton);
            this.bottomRight_pl.Controls.Add(this.okButton);
            this.bottomRight_pl.Controls.Add(this.deleteButton);
            this.bottomRight_pl.Dock = System.Windows.Forms.DockStyle.Right;
            this.bottomRight_pl.Location = new System.Drawing.Point(194, 0);
            this.bottomRight_pl.Name = "bottomRight_pl";
            this.bottomRight_pl.Size = new System.Drawing.Size(292, 48);
            this.bottomRight_pl.TabIndex = 107;
            // 
            // deleteButton
            // 
            this.deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.deleteButton.AutoSize = true;
            this.deleteButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.deleteButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deleteButton.Location = new System.Drawing.Point(205, 12);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(88, 24);
            this.deleteButton.TabIndex = 4;
            this.deleteButton.Text = "Delete";
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // top_pl
            // 
            this.top_pl.Controls.Add(this.phraseLabel);
            this.top_pl.Dock = System.Windows.Forms.DockStyle.Top;
            this.top_pl.Location = new System.Drawing.Point(16, 0);
            this.top_pl.Name = "top_pl";
            this.top_pl.Size = new System.Drawing.Size(486, 32);
            this.top_pl.TabIndex = 107;
            // 
            // phraseLabel
            // 
            this.phraseLabel.AutoSize = true;
            this.phraseLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.phraseLabel.Location = new System.Drawing.Point(0, 16);
            this.phraseLabel.Name = "phraseLabel";
            this.phraseLabel.Size = new System.Drawing.Size(145, 13);
            this.phraseLabel.TabIndex = 101;
            this.phraseLabel.Text = "Choose a theme from the list";
            // 
            // left_pl
            // 
            this.left_pl.Dock = System.Windows.Forms.DockStyle.Left;
            this.left_pl.Location = new System.Drawing.Point(0, 0);
            this.left_pl.Name = "left_pl";
            this.left_pl.Size = new System.Drawing.Size(16, 422);
            this.left_pl.TabIndex = 108;
            // 
            // right_pl
            // 
            this.right_pl.Dock = System.Windows.Forms.DockStyle.Right;
            this.right_pl.Location = new System.Drawing.Point(502, 0);
            this.right_pl.Name = "right_pl";
            this.right_pl.Size = new System.Drawing.Size(16, 422);
            this.right_pl.TabIndex = 110;
            // 
            // combo_pl
            // 
            this.combo_pl.Controls.Add(this.groupBox);
            this.combo_pl.Dock = System.Windows.Forms.DockStyle.Top;
            this.combo_pl.Location = new System.Drawing.Point(16, 32);
            this.combo_pl.Name = "combo_pl";
            this.combo_pl.Size = new System.Drawing.Size(486, 32);
            this.combo_pl.TabIndex = 111;
            // 
            // groupBox
            // 
            this.groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.groupBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox.ImageList = null;
            this.groupBox.ItemHeight = 22;
            this.groupBox.Location = new System.Drawing.Point(0, 0);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(486, 28);
            this.groupBox.TabIndex = 0;
            this.groupBox.SelectedIndexChanged += new System.EventHandler(this.groupBox_SelectedIndexChanged);
            this.groupBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.groupBox_KeyUp);
            // 
            // image_pl
            // 
            this.image_pl.Controls.Add(this.panel1);
            this.image_pl.Controls.Add(this.top_center_pl);
            this.image_pl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.image_pl.Location = new System.Drawing.Point(16, 64);
            this.image_pl.Name = "image_pl";
            this.image_pl.Size = new System.Drawing.Size(486, 310);
            this.image_pl.TabIndex = 112;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBoxDefault);
            this.panel1.Controls.Add(this.pictureBoxCustom);
            this.panel1.Controls.Add(this.pictureBoxNA);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 24);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(486, 286);
            this.panel1.TabIndex = 118;
            // 
            // pictureBoxDefault
            // 
            this.pictureBoxDefault.BackColor = System.Drawing.Color.White;
            this.pictureBoxDefault.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxDefault.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxDefault.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxDefault.Image")));
            this.pictureBoxDefault.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxDefault.Name = "pictureBoxDefault";
            this.pictureBoxDefault.Size = new System.Drawing.Size(486, 286);
            this.pictureBoxDefault.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxDefault.TabIndex = 116;
            this.pictureBoxDefault.TabStop = false;
            // 
            // pictureBoxCustom
            // 
            this.pictureBoxCustom.BackColor = System.Drawing.Color.White;
            this.pictureBoxCustom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxCustom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxCustom.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxCustom.Name = "pictureBoxCustom";
            this.pictureBoxCustom.Size = new System.Drawing.Size(486, 286);
            this.pictureBoxCustom.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxCustom.TabIndex = 115;
            this.pictureBoxCustom.TabStop = false;
            // 
            // pictureBoxNA
            // 
            this.pictureBoxNA.BackColor = System.Drawing.Color.White;
            this.pictureBoxNA.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBoxNA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxNA.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxNA.Image")));
            this.pictureBoxNA.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxNA.Name = "pictureBoxNA";
            this.pictureBoxNA.Size = new System.Drawing.Size(486, 286);
            this.pictureBoxNA.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxNA.TabIndex = 117;
            this.pictureBoxNA.TabStop = false;
            // 
            // top_center_pl
            // 
            this.top_center_pl.Controls.Add(this.infoLabel);
            this.top_center_pl.Dock = System.Windows.Forms.DockStyle.Top;
            this.top_center_pl.Location = new System.Drawing.Point(0, 0);
            this.top_center_pl.Name = "top_center_pl";
            this.top_center_pl.Size = new System.Drawing.Size(486, 24);
            this.top_center_pl.TabIndex = 0;
            // 
            // infoLabel
            // 
            this.infoLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.infoLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.infoLabel.Location = new System.Drawing.Point(0, 0);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(486, 24);
            this.infoLabel.TabIndex = 2;
            this.infoLabel.Text = "N/A";
            this.infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Check.png");
            // 
            // winPaintTimer
            // 
            this.winPaintTimer.Tick += new System.EventHandler(this.winPaintTimer_Tick);
            // 
            // ThemeBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(518, 422);
            this.Controls.Add(this.image_pl);
            this.Controls.Add(this.combo_pl);
            this.Controls.Add(this.top_pl);
            this.Controls.Add(this.bottom_pl);
            this.Controls.Add(this.left_pl);
            this.Controls.Add(this.right_pl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(331, 151);
            this.Name = "ThemeBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Themes";
            this.TopMost = true;
            this.bottom_pl.ResumeLayout(false);
            this.bottom_pl.PerformLayout();
            this.bottomRight_pl.ResumeLayout(false);
            this.bottomRight_pl.PerformLayout();
            this.top_pl.ResumeLayout(false);
            this.top_pl.PerformLayout();
            this.combo_pl.ResumeLayout(false);
            this.image_pl.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDefault)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCustom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNA)).EndInit();
            this.top_center_pl.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
