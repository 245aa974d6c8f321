/*
 * Shows the data stored in a folder attribute. The attribute's byte value is decoded into named
 * entries, their names fill a drop-down list, and the chosen entry's bytes appear as text in a
 * read-only box. The constructor stores the attribute, and on Load the Attribute setter clears
 * both controls, decodes the bytes, fills the list and selects the first entry. After that, each
 * selection change refills the text box. The text box uses the shared filter config font and
 * follows that font when it changes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Text;

using DiskCatalogue.Common;
using static DiskCatalogue.Common.DisksData;

namespace DiskCatalogue.Filters.FolderInfo
{
    public class ctlDisplayFolderInfo : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.ComboBox cbxFiles;
        private System.Windows.Forms.RichTextBox edtContent;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private FolderAttribute attribute = null;

        public ctlDisplayFolderInfo(FolderAttribute attribute)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.attribute = attribute;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbxFiles = new System.Windows.Forms.ComboBox();
            this.edtContent = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // cbxFiles
            // 
            this.cbxFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.cbxFiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxFiles.Location = new System.Drawing.Point(5, 5);
            this.cbxFiles.Name = "cbxFiles";
            this.cbxFiles.Size = new System.Drawing.Size(240, 21);
            this.cbxFiles.TabIndex = 0;
            this.cbxFiles.SelectedIndexChanged += new System.EventHandler(this.cbxFiles_SelectedIndexChanged);
            // 
            // edtContent
            // 
            this.edtContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.edtContent.Location = new System.Drawing.Point(5, 30);
            this.edtContent.Name = "edtContent";
            this.edtContent.ReadOnly = true;
            this.edtContent.Size = new System.Drawing.Size(240, 170);
            this.edtContent.TabIndex = 1;
            this.edtContent.Text = "";
            this.edtContent.WordWrap = false;
            // 
            // ctlDisplayFolderInfo
            // 
            this.Controls.Add(this.edtContent);
            this.Controls.Add(this.cbxFiles);
            this.Name = "ctlDisplayFolderInfo";
            this.Size = new System.Drawing.Size(250, 205);
            this.Load += new System.EventHandler(this.ctlDisplayFolderInfo_Load);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Applies the attribute given to the constructor through the setter, so the list is built
        /// only once the control loads.
        /// </summary>
        private void ctlDisplayFolderInfo_Load(object sender, System.EventArgs e)
        {
            // attribute must be set on construct
            Attribute = attribute;

            edtContent.Font = FilterConfig.Cfg.Font;

	        FilterConfig.Cfg.FontChanged += new EventHandler(Cfg_FontChanged);
        }

        void Clear()
        {
            cbxFiles.Items.Clear();
            edtContent.Text = string.Empty;
        }

#region decode
		/// <summary>
		/// Reads records laid out one after another: a 4-byte name length, that many bytes of
		/// UTF-16 name, a 4-byte value length, then that many value bytes. For example, a name
		/// length of 8 gives a four-character name and moves i from 4 to 12. Parsing stops at a
		/// record that does not fit and keeps the earlier ones. Null or empty input returns null. A
		/// duplicate name makes Hashtable.Add throw; the exception is logged and the entries read
		/// so far are returned.
		/// </summary>
		Hashtable Decode(byte[] b)
		{
			Hashtable res = null;
			if (b != null && b.Length > 0)
			{
				try
				{
					res = new Hashtable();

					int i = 0;
					while (i < b.Length)
					{
						int nameLen = (int)MiscFunc.MakeUInt(b, i);
						i += 4;
						if (i + nameLen >= b.Length) break;
						string name = Encoding.Unicode.GetString(b, i, nameLen);
						i += nameLen;
						if (i + 4 >= b.Length) break;
						int valLen = (int)MiscFunc.MakeUInt(b, i);
						i += 4;
						if (i + valLen > b.Length) break;
						byte[] val = new byte[valLen];
						Array.Copy(b, i, val, 0, valLen);
						i += valLen;
		
						res.Add(name, val);
					}
				}
				catch(Exception e)
				{
					FilterConfig.Log.error(e);
				}
			}
			return res;
		}
#endregion

		internal FolderAttribute Attribute
		{
			set
            {
                // Clearing first means a null value leaves the control empty.
                Clear();

                attribute = value;

                // decode and parse attribute data
                if (attribute != null)
                {
                    Hashtable hash = Decode(value.AttributeValue);
                    if (hash != null && hash.Count > 0)
                    {
                        // Hashtable keys are unordered, so the list need not follow the stored
                        // record order.
                        foreach (string key in hash.Keys)
                        {
                            ItemInfo ii = new ItemInfo(key, (byte[])hash[key]);
                            cbxFiles.Items.Add(ii);
                        }
                    }
                }

                // Setting the index raises SelectedIndexChanged, which fills the text box with the
                // first entry.
                if (cbxFiles.Items.Count > 0) cbxFiles.SelectedIndex = 0;
			}

        }


		#region ItemInfo class
		private class ItemInfo
		{
			public string fileName = string.Empty;
			public byte[] val = null;

			public ItemInfo(string fileName, byte[] val)
			{
				this.fileName = fileName;
				this.val = val;
			}

			public override string ToString()
			{
				return fileName;
			}
		}
		#endregion

		private void cbxFiles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ItemInfo ii = (ItemInfo)this.cbxFiles.SelectedItem;
			if (ii != null && ii.val != null)
            {
                // Values are decoded with the system default encoding, unlike the UTF-16 names.
                edtContent.Text = Encoding.Default.GetString(ii.val, 0, ii.val.Length);
            }
			else
            {
                edtContent.Text = string.Empty;
            }
		}

		/// <summary>
		/// Subscribed in Load.
		/// </summary>
		private void Cfg_FontChanged(object sender, EventArgs e)
		{
			edtContent.Font = FilterConfig.Cfg.Font;
		}
    }
}
