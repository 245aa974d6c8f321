namespace DiskCatalogue
{
    partial class ctlOptionsGeneral
    {
        #region Kompoenten (Designer)

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkSaveFormPos;
        private System.Windows.Forms.CheckBox chkMinimizeToTray;
        private System.Windows.Forms.CheckBox ckhDisplayNotifyIcon;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cbxDoubleClickAction;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cbxLanguage;
        private System.Windows.Forms.CheckBox chkEnableAnimation;
        private System.Windows.Forms.Label lblAnimateSpeed;
        private System.Windows.Forms.TrackBar trbAnimateSpeed;
        private System.ComponentModel.Container components = null;
        #endregion

        /// <summary> 
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">true, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlOptionsGeneral));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.chkSaveFormPos = new System.Windows.Forms.CheckBox();
            this.chkMinimizeToTray = new System.Windows.Forms.CheckBox();
            this.ckhDisplayNotifyIcon = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cbxDoubleClickAction = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.cbxLanguage = new System.Windows.Forms.ComboBox();
            this.chkEnableAnimation = new System.Windows.Forms.CheckBox();
            this.lblAnimateSpeed = new System.Windows.Forms.Label();
            this.trbAnimateSpeed = new System.Windows.Forms.TrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.trbAnimateSpeed)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label2.Name = "label2";
            // 
            // chkSaveFormPos
            // 
            resources.ApplyResources(this.chkSaveFormPos, "chkSaveFormPos");
            this.chkSaveFormPos.Name = "chkSaveFormPos";
            // 
            // chkMinimizeToTray
            // 
            resources.ApplyResources(this.chkMinimizeToTray, "chkMinimizeToTray");
            this.chkMinimizeToTray.Name = "chkMinimizeToTray";
            this.chkMinimizeToTray.CheckedChanged += new System.EventHandler(this.chkMinimizeToTray_CheckedChanged);
            // 
            // ckhDisplayNotifyIcon
            // 
            resources.ApplyResources(this.ckhDisplayNotifyIcon, "ckhDisplayNotifyIcon");
            this.ckhDisplayNotifyIcon.Name = "ckhDisplayNotifyIcon";
            this.ckhDisplayNotifyIcon.CheckedChanged += new System.EventHandler(this.ckhDisplayNotifyIcon_CheckedChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label5.Name = "label5";
            // 
            // cbxDoubleClickAction
            // 
            resources.ApplyResources(this.cbxDoubleClickAction, "cbxDoubleClickAction");
            this.cbxDoubleClickAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDoubleClickAction.Items.AddRange(new object[] {
            resources.GetString("cbxDoubleClickAction.Items"),
            resources.GetString("cbxDoubleClickAction.Items1"),
            resources.GetString("cbxDoubleClickAction.Items2"),
            resources.GetString("cbxDoubleClickAction.Items3")});
            this.cbxDoubleClickAction.Name = "cbxDoubleClickAction";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label7.Name = "label7";
            // 
            // cbxLanguage
            // 
            resources.ApplyResources(this.cbxLanguage, "cbxLanguage");
            this.cbxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxLanguage.Name = "cbxLanguage";
            this.cbxLanguage.SelectedValueChanged += new System.EventHandler(this.cbxLanguage_SelectedValueChanged);
            // 
            // chkEnableAnimation
            // 
            resources.ApplyResources(this.chkEnableAnimation, "chkEnableAnimation");
            this.chkEnableAnimation.Name = "chkEnableAnimation";
            this.chkEnableAnimation.CheckedChanged += new System.EventHandler(this.chkEnableAnimation_CheckedChanged);
            // 
            // lblAnimateSpeed
            // 
            resources.ApplyResources(this.lblAnimateSpeed, "lblAnimateSpeed");
            this.lblAnimateSpeed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblAnimateSpeed.Name = "lblAnimateSpeed";
            // 
            // trbAnimateSpeed
            // 
            this.trbAnimateSpeed.AutoSize = false;
            resources.ApplyResources(this.trbAnimateSpeed, "trbAnimateSpeed");
            this.trbAnimateSpeed.LargeChange = 50;
            this.trbAnimateSpeed.Maximum = 1000;
            this.trbAnimateSpeed.Minimum = 100;
            this.trbAnimateSpeed.Name = "trbAnimateSpeed";
            this.trbAnimateSpeed.SmallChange = 10;
            this.trbAnimateSpeed.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trbAnimateSpeed.Value = 200;
            // 
            // ctlOptionsGeneral
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.trbAnimateSpeed);
            this.Controls.Add(this.lblAnimateSpeed);
            this.Controls.Add(this.chkEnableAnimation);
            this.Controls.Add(this.cbxLanguage);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cbxDoubleClickAction);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.ckhDisplayNotifyIcon);
            this.Controls.Add(this.chkMinimizeToTray);
            this.Controls.Add(this.chkSaveFormPos);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Name = "ctlOptionsGeneral";
            this.Load += new System.EventHandler(this.ctlOptionsGeneral_Load);
            ((System.ComponentModel.ISupportInitialize)(this.trbAnimateSpeed)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
