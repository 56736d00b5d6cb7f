namespace GartaNix
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Drawing;
	using OSIsoft.PBSupportToolInterfaces;

	public partial class ModifyCodePageControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private Container components;
        private IHost m_host;
        private ComboBox comboBox1;
        private Button Modify;
        private DataGridView dataGridView1;
        private Button Read;
        private DataGridViewTextBoxColumn Filename;
        private DataGridViewTextBoxColumn Codepage;
        private object m_pbapp;

		#region Construction/Destruction of objects

		public ModifyCodePageControl()
		{
			// This call is required by the Windows.Forms Form Designer.
			this.InitializeComponent();
			// fill the codepage combo box
            string localeString;
            // The list keeps only code pages below 1999 and leaves out DOS and EBCDIC encodings.
            uint codePageValue;

            foreach (System.Text.EncodingInfo encoding in System.Text.Encoding.GetEncodings())
            {
                // skip codepages from 1999 upward, DOS and EBCDIC codepages
                codePageValue = (uint)encoding.CodePage;
                string displayName = encoding.DisplayName;
                if (codePageValue < 1999 &&
                    !displayName.Contains("(DOS)") &&
                    !displayName.Contains("EBCDIC"))
                {
                    // Each entry is "0x" plus four hex digits, the decimal value in parentheses,
                    // then the name. Modify_Click reads back the hex digits at offset 2. For
                    // example, 1252 gives "0x04E4 (1252) " followed by the encoding's display
                    // name.
                    localeString = "0x";
                    localeString += codePageValue.ToString("X4");
                    localeString += " (";
                    localeString += codePageValue.ToString("D");
                    localeString += ") ";
                    localeString += displayName;
                    comboBox1.Items.Add(localeString);
                    // Windows-1252 is preselected when the system offers it. Otherwise the combo
                    // text starts empty.
                    if (codePageValue == 1252)
                    {
                        comboBox1.Text = localeString;
                    }
                }
            }
		}

        public ComboBox getComboBox()
        {
            return comboBox1;
        }

        #region Dispose
		// Let the environment clean up if we can't.
		protected override void Dispose( bool bDispose )
		{
			if( bDispose )
			{
				// The finally block makes sure the base class still releases its resources if
				// component cleanup throws.
				try
				{
					this.CleanupComponents();
				}
				finally
				{
					base.Dispose( true );
				}
			}
			else
			{
				base.Dispose( false );
			}
		}
		// if you ever need to manually dispose of anything, do it here
		private void CleanupComponents()
		{
            if (components != null)
            {
                components.Dispose();
            }
		}	
		#endregion

		#endregion Construction/Destruction of objects
		// other standard PlugIn interface functions defined in Properties region

		#region Properties
		public virtual string CategoryParent
		{
			get { return "Tools"; }
		}
		public virtual string ToolName
		{
			get { return "Modify CodePage"; }
		}
		public virtual UserControl PlugInUserControl
		{
			get { return this; }
		}
		public virtual string HelpText
		{
			get { return ""; }
		}
		public virtual bool RequiresFiles
		{
			get { return true; }
		}
		/// <summary>
		/// This asks the host to back up files before iterating, since Modify writes the map back
		/// into each file.
		/// </summary>
		public virtual bool ShouldBackup
		{
			get { return true; }
		}
		public virtual IHost Host
		{
			set { this.m_host = value; }
		}
		public virtual object PBApplication
		{
			set { this.m_pbapp = value; }
		}
		#endregion Properties


		#region GUI

        public void InitializeComponent()
        {
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Filename = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Codepage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Read = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.Modify = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Filename,
            this.Codepage});
            this.dataGridView1.Location = new System.Drawing.Point(-41, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridView1.Size = new System.Drawing.Size(519, 310);
            this.dataGridView1.TabIndex = 0;
            // 
            // Filename
            // 
            this.Filename.HeaderText = "Filename";
            this.Filename.Name = "Filename";
            this.Filename.ReadOnly = true;
            this.Filename.Width = 237;
            // 
            // Codepage
            // 
            this.Codepage.HeaderText = "Codepage";
            this.Codepage.Name = "Codepage";
            this.Codepage.ReadOnly = true;
            this.Codepage.Width = 240;
            // 
            // Read
            // 
            this.Read.Location = new System.Drawing.Point(396, 322);
            this.Read.Name = "Read";
            this.Read.Size = new System.Drawing.Size(75, 23);
            this.Read.TabIndex = 1;
            this.Read.Text = "Read";
            this.Read.UseVisualStyleBackColor = true;
            this.Read.Click += new System.EventHandler(this.Read_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(3, 322);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(241, 21);
            this.comboBox1.TabIndex = 2;
            // 
            // Modify
            // 
            this.Modify.Location = new System.Drawing.Point(279, 322);
            this.Modify.Name = "Modify";
            this.Modify.Size = new System.Drawing.Size(75, 23);
            this.Modify.TabIndex = 3;
            this.Modify.Text = "Modify";
            this.Modify.UseVisualStyleBackColor = true;
            this.Modify.Click += new System.EventHandler(this.Modify_Click);
            // 
            // ModifyCodePageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.Modify);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.Read);
            this.Controls.Add(this.dataGridView1);
            this.Name = "ModifyCodePageControl";
            this.Size = new System.Drawing.Size(482, 356);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        
		#endregion
	}
}
