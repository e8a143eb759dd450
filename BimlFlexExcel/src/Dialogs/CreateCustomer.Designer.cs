namespace BimlFlexExcel.Dialogs
{
    partial class CreateCustomer
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelCustomer = new System.Windows.Forms.Label();
            this.btnCreate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tbCustomer = new System.Windows.Forms.TextBox();
            this.cbGenerateGuid = new System.Windows.Forms.CheckBox();
            this.tbGuid = new System.Windows.Forms.TextBox();
            this.labelGuid = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelCustomer
            // 
            this.labelCustomer.AutoSize = true;
            this.labelCustomer.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labelCustomer.Location = new System.Drawing.Point(15, 15);
            this.labelCustomer.Name = "labelCustomer";
            this.labelCustomer.Size = new System.Drawing.Size(118, 18);
            this.labelCustomer.TabIndex = 1;
            this.labelCustomer.Text = "Customer Name";
            // 
            // btnCreate
            // 
            this.btnCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreate.AutoSize = true;
            this.btnCreate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnCreate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCreate.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Window;
            this.btnCreate.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Window;
            this.btnCreate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCreate.Location = new System.Drawing.Point(250, 176);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Padding = new System.Windows.Forms.Padding(6, 3, 6, 3);
            this.btnCreate.Size = new System.Drawing.Size(62, 31);
            this.btnCreate.TabIndex = 2;
            this.btnCreate.Text = "Create";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.AutoSize = true;
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Window;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Window;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(318, 176);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Padding = new System.Windows.Forms.Padding(6, 3, 6, 3);
            this.btnCancel.Size = new System.Drawing.Size(64, 31);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tbCustomer
            // 
            this.tbCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCustomer.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.tbCustomer.Location = new System.Drawing.Point(18, 39);
            this.tbCustomer.Name = "tbCustomer";
            this.tbCustomer.Size = new System.Drawing.Size(364, 24);
            this.tbCustomer.TabIndex = 4;
            // 
            // cbGenerateGuid
            // 
            this.cbGenerateGuid.AutoSize = true;
            this.cbGenerateGuid.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.cbGenerateGuid.Checked = true;
            this.cbGenerateGuid.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbGenerateGuid.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.cbGenerateGuid.Location = new System.Drawing.Point(19, 76);
            this.cbGenerateGuid.Name = "cbGenerateGuid";
            this.cbGenerateGuid.Size = new System.Drawing.Size(164, 22);
            this.cbGenerateGuid.TabIndex = 5;
            this.cbGenerateGuid.Text = "Auto-Generate GUID";
            this.cbGenerateGuid.UseVisualStyleBackColor = true;
            this.cbGenerateGuid.CheckedChanged += new System.EventHandler(this.cbGenerateGuid_CheckedChanged);
            // 
            // tbGuid
            // 
            this.tbGuid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbGuid.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.tbGuid.Location = new System.Drawing.Point(18, 135);
            this.tbGuid.Name = "tbGuid";
            this.tbGuid.Size = new System.Drawing.Size(364, 24);
            this.tbGuid.TabIndex = 7;
            this.tbGuid.Visible = false;
            // 
            // labelGuid
            // 
            this.labelGuid.AutoSize = true;
            this.labelGuid.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.labelGuid.Location = new System.Drawing.Point(15, 110);
            this.labelGuid.Name = "labelGuid";
            this.labelGuid.Size = new System.Drawing.Size(115, 18);
            this.labelGuid.TabIndex = 6;
            this.labelGuid.Text = "Customer GUID";
            this.labelGuid.Visible = false;
            // 
            // CreateCustomer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tbGuid);
            this.Controls.Add(this.labelGuid);
            this.Controls.Add(this.cbGenerateGuid);
            this.Controls.Add(this.tbCustomer);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.labelCustomer);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "CreateCustomer";
            this.Padding = new System.Windows.Forms.Padding(15);
            this.Size = new System.Drawing.Size(400, 225);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelCustomer;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox tbCustomer;
        private System.Windows.Forms.CheckBox cbGenerateGuid;
        private System.Windows.Forms.TextBox tbGuid;
        private System.Windows.Forms.Label labelGuid;
    }
}
