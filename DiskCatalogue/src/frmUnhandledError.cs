/*
 * Shows an unhandled exception in a modal dialog as text: the message, type, source and stack
 * trace of the exception and of each inner exception in turn, in a read-only box. The three
 * ShowError overloads are the entry points, and the two that take event arguments pass their
 * exception to the overload that takes an Exception. That overload builds the text and then calls
 * ShowDialog over the active form, so it blocks until the OK button closes the dialog.
 */
namespace DiskCatalogue
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Data;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Summary description for frmUnhandledError.
    /// </summary>
    public class frmUnhandledError : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TextBox edtError;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblTerminating;
        private System.ComponentModel.Container components = null;

        public frmUnhandledError()
        {
            InitializeComponent();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmUnhandledError));
            this.lblTitle = new System.Windows.Forms.Label();
            this.edtError = new System.Windows.Forms.TextBox();
            this.lblTerminating = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            ((System.Windows.Forms.Control)(this.lblTitle)).AccessibleDescription = resources.GetString("lblTitle.AccessibleDescription");
            ((System.Windows.Forms.Control)(this.lblTitle)).AccessibleName = resources.GetString("lblTitle.AccessibleName");
            ((System.Windows.Forms.Control)(this.lblTitle)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblTitle.Anchor")));
            this.lblTitle.AutoSize = ((bool)(resources.GetObject("lblTitle.AutoSize")));
            ((System.Windows.Forms.Control)(this.lblTitle)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblTitle.Dock")));
            ((System.Windows.Forms.Control)(this.lblTitle)).Enabled = ((bool)(resources.GetObject("lblTitle.Enabled")));
            this.lblTitle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            ((System.Windows.Forms.Control)(this.lblTitle)).Font = ((System.Drawing.Font)(resources.GetObject("lblTitle.Font")));
            this.lblTitle.Image = ((System.Drawing.Image)(resources.GetObject("lblTitle.Image")));
            this.lblTitle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTitle.ImageAlign")));
            this.lblTitle.ImageIndex = ((int)(resources.GetObject("lblTitle.ImageIndex")));
            this.lblTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblTitle.ImeMode")));
            ((System.Windows.Forms.Control)(this.lblTitle)).Location = ((System.Drawing.Point)(resources.GetObject("lblTitle.Location")));
            ((System.Windows.Forms.Control)(this.lblTitle)).Name = "lblTitle";
            ((System.Windows.Forms.Control)(this.lblTitle)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblTitle.RightToLeft")));
            ((System.Windows.Forms.Control)(this.lblTitle)).Size = ((System.Drawing.Size)(resources.GetObject("lblTitle.Size")));
            ((System.Windows.Forms.Control)(this.lblTitle)).TabIndex = ((int)(resources.GetObject("lblTitle.TabIndex")));
            ((System.Windows.Forms.Control)(this.lblTitle)).Text = resources.GetString("lblTitle.Text");
            this.lblTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTitle.TextAlign")));
            ((System.Windows.Forms.Control)(this.lblTitle)).Visible = ((bool)(resources.GetObject("lblTitle.Visible")));
            // 
            // edtError
            // 
            ((System.Windows.Forms.Control)(this.edtError)).AccessibleDescription = resources.GetString("edtError.AccessibleDescription");
            ((System.Windows.Forms.Control)(this.edtError)).AccessibleName = resources.GetString("edtError.AccessibleName");
            ((System.Windows.Forms.Control)(this.edtError)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtError.Anchor")));
            this.edtError.AutoSize = ((bool)(resources.GetObject("edtError.AutoSize")));
            ((System.Windows.Forms.Control)(this.edtError)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtError.BackgroundImage")));
            this.edtError.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            ((System.Windows.Forms.Control)(this.edtError)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtError.Dock")));
            ((System.Windows.Forms.Control)(this.edtError)).Enabled = ((bool)(resources.GetObject("edtError.Enabled")));
            ((System.Windows.Forms.Control)(this.edtError)).Font = ((System.Drawing.Font)(resources.GetObject("edtError.Font")));
            ((System.Windows.Forms.Control)(this.edtError)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtError.ImeMode")));
            ((System.Windows.Forms.Control)(this.edtError)).Location = ((System.Drawing.Point)(resources.GetObject("edtError.Location")));
            this.edtError.MaxLength = ((int)(resources.GetObject("edtError.MaxLength")));
            this.edtError.Multiline = ((bool)(resources.GetObject("edtError.Multiline")));
            ((System.Windows.Forms.Control)(this.edtError)).Name = "edtError";
            this.edtError.PasswordChar = ((char)(resources.GetObject("edtError.PasswordChar")));
            this.edtError.ReadOnly = true;
            ((System.Windows.Forms.Control)(this.edtError)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtError.RightToLeft")));
            this.edtError.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtError.ScrollBars")));
            ((System.Windows.Forms.Control)(this.edtError)).Size = ((System.Drawing.Size)(resources.GetObject("edtError.Size")));
            ((System.Windows.Forms.Control)(this.edtError)).TabIndex = ((int)(resources.GetObject("edtError.TabIndex")));
            ((System.Windows.Forms.Control)(this.edtError)).TabStop = false;
            ((System.Windows.Forms.Control)(this.edtError)).Text = resources.GetString("edtError.Text");
            this.edtError.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtError.TextAlign")));
            ((System.Windows.Forms.Control)(this.edtError)).Visible = ((bool)(resources.GetObject("edtError.Visible")));
            this.edtError.WordWrap = ((bool)(resources.GetObject("edtError.WordWrap")));
            // 
            // lblTerminating
            // 
            ((System.Windows.Forms.Control)(this.lblTerminating)).AccessibleDescription = resources.GetString("lblTerminating.AccessibleDescription");
            ((System.Windows.Forms.Control)(this.lblTerminating)).AccessibleName = resources.GetString("lblTerminating.AccessibleName");
            ((System.Windows.Forms.Control)(this.lblTerminating)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblTerminating.Anchor")));
            this.lblTerminating.AutoSize = ((bool)(resources.GetObject("lblTerminating.AutoSize")));
            ((System.Windows.Forms.Control)(this.lblTerminating)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblTerminating.Dock")));
            ((System.Windows.Forms.Control)(this.lblTerminating)).Enabled = ((bool)(resources.GetObject("lblTerminating.Enabled")));
            this.lblTerminating.FlatStyle = System.Windows.Forms.FlatStyle.System;
            ((System.Windows.Forms.Control)(this.lblTerminating)).Font = ((System.Drawing.Font)(resources.GetObject("lblTerminating.Font")));
            this.lblTerminating.Image = ((System.Drawing.Image)(resources.GetObject("lblTerminating.Image")));
            this.lblTerminating.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTerminating.ImageAlign")));
            this.lblTerminating.ImageIndex = ((int)(resources.GetObject("lblTerminating.ImageIndex")));
            this.lblTerminating.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblTerminating.ImeMode")));
            ((System.Windows.Forms.Control)(this.lblTerminating)).Location = ((System.Drawing.Point)(resources.GetObject("lblTerminating.Location")));
            ((System.Windows.Forms.Control)(this.lblTerminating)).Name = "lblTerminating";
            ((System.Windows.Forms.Control)(this.lblTerminating)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblTerminating.RightToLeft")));
            ((System.Windows.Forms.Control)(this.lblTerminating)).Size = ((System.Drawing.Size)(resources.GetObject("lblTerminating.Size")));
            ((System.Windows.Forms.Control)(this.lblTerminating)).TabIndex = ((int)(resources.GetObject("lblTerminating.TabIndex")));
            ((System.Windows.Forms.Control)(this.lblTerminating)).Text = resources.GetString("lblTerminating.Text");
            this.lblTerminating.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTerminating.TextAlign")));
            ((System.Windows.Forms.Control)(this.lblTerminating)).Visible = ((bool)(resources.GetObject("lblTerminating.Visible")));
            // 
            // btnOk
            // 
            ((System.Windows.Forms.Control)(this.btnOk)).AccessibleDescription = resources.GetString("btnOk.AccessibleDescription");
            ((System.Windows.Forms.Control)(this.btnOk)).AccessibleName = resources.GetString("btnOk.AccessibleName");
            ((System.Windows.Forms.Control)(this.btnOk)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnOk.Anchor")));
            ((System.Windows.Forms.Control)(this.btnOk)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOk.BackgroundImage")));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            ((System.Windows.Forms.Control)(this.btnOk)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnOk.Dock")));
            ((System.Windows.Forms.Control)(this.btnOk)).Enabled = ((bool)(resources.GetObject("btnOk.Enabled")));
            this.btnOk.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnOk.FlatStyle")));
            ((System.Windows.Forms.Control)(this.btnOk)).Font = ((System.Drawing.Font)(resources.GetObject("btnOk.Font")));
            this.btnOk.Image = ((System.Drawing.Image)(resources.GetObject("btnOk.Image")));
            this.btnOk.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnOk.ImageAlign")));
            this.btnOk.ImageIndex = ((int)(resources.GetObject("btnOk.ImageIndex")));
            this.btnOk.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnOk.ImeMode")));
            ((System.Windows.Forms.Control)(this.btnOk)).Location = ((System.Drawing.Point)(resources.GetObject("btnOk.Location")));
            ((System.Windows.Forms.Control)(this.btnOk)).Name = "btnOk";
            ((System.Windows.Forms.Control)(this.btnOk)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnOk.RightToLeft")));
            ((System.Windows.Forms.Control)(this.btnOk)).Size = ((System.Drawing.Size)(resources.GetObject("btnOk.Size")));
            ((System.Windows.Forms.Control)(this.btnOk)).TabIndex = ((int)(resources.GetObject("btnOk.TabIndex")));
            ((System.Windows.Forms.Control)(this.btnOk)).Text = resources.GetString("btnOk.Text");
            this.btnOk.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnOk.TextAlign")));
            ((System.Windows.Forms.Control)(this.btnOk)).Visible = ((bool)(resources.GetObject("btnOk.Visible")));
            ((System.Windows.Forms.Control)(this.btnOk)).Click += new System.EventHandler(this.btnOk_Click);
            // 
            // frmUnhandledError
            // 
            this.AcceptButton = this.btnOk;
            ((System.Windows.Forms.Control)(this)).AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            ((System.Windows.Forms.Control)(this)).AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblTerminating);
            this.Controls.Add(this.edtError);
            this.Controls.Add(this.lblTitle);
            ((System.Windows.Forms.Control)(this)).Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            ((System.Windows.Forms.Control)(this)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            ((System.Windows.Forms.Control)(this)).Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            ((System.Windows.Forms.Control)(this)).Name = "frmUnhandledError";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.frmUnhandledError_Load);
            this.ResumeLayout(false);

        }
        #endregion

        public void ShowError(Exception e)
        {
            // A null exception sets no text and shows no dialog.
            if (e != null)
            {
                try
                {
                    // Take the first exception's message, then string all the inner-exceptions' messages together.
                    StringBuilder exceptionMessage = new StringBuilder();
                    // Placeholders: {0} newline, {1} message, {2} type, {3} source, {4} stack
                    // trace. The same format is reused for every inner exception, so each level
                    // lays out alike.
                    string messageFormat = "Message: {1}{0}Type   : {2}{0}Source : {3}{0}Trace  : {4}";
                    exceptionMessage.AppendFormat(messageFormat, Environment.NewLine, e.Message, e.GetType(), e.Source, e.StackTrace);
                    // Walks the chain from the outermost exception inward; for A wrapping B
                    // wrapping C, A's block comes first, then a separator and block for B, then
                    // for C.
                    for (Exception innerException = e.InnerException;
                        innerException != null;
                        innerException = innerException.InnerException)
                    {
                        exceptionMessage.AppendFormat("{0}{0}--- Inner Exception: ---{0}", Environment.NewLine);
                        exceptionMessage.AppendFormat(messageFormat, Environment.NewLine, innerException.Message, innerException.GetType(), innerException.Source, innerException.StackTrace);
                    }

                    // Put the string of exception messages into the form.
                    this.edtError.Text = exceptionMessage.ToString();
                }
                catch (Exception)
                {
                    // Swallow; we're already handling an unhandled exception.
                }

                // Show the dialog modally over the active window.
                this.ShowDialog(Form.ActiveForm);
            }
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult ends the modal ShowDialog call.
            DialogResult = DialogResult.Cancel;
        }

        private void frmUnhandledError_Load(object sender, System.EventArgs e)
        {
            // Focus goes to OK, not the text box, and the caret is put at the start with nothing
            // selected.
            this.ActiveControl = this.btnOk;
            try
            {
                this.edtError.SelectionStart = 0;
                this.edtError.SelectionLength = 0;
            }
            catch (Exception)
            {
            }
        }

        public void ShowError(object sender, UnhandledExceptionEventArgs e)
        {
            // The terminating notice is visible only when the runtime reports that the process
            // will end.
            this.lblTerminating.Visible = e.IsTerminating;
            if (e.ExceptionObject is Exception)
                this.ShowError(e.ExceptionObject as Exception);
            else
            {
                // A thrown object that is not an Exception is shown through its ToString, with no
                // inner-exception walk.
                this.edtError.Text = e.ExceptionObject.ToString();
                this.ShowDialog(Form.ActiveForm);
            }
        }
        public void ShowError(object sender, ThreadExceptionEventArgs e)
        {
            this.ShowError(e.Exception);
        }
    }
}
