namespace eBLU
{
    partial class Form1
    {
        private void InitializeComponent()
        {
            this.labelCaptions = new System.Windows.Forms.Label();
            this.labelValues = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnVersion = new System.Windows.Forms.ColumnHeader();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnSize = new System.Windows.Forms.ColumnHeader();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.buttonAbout = new System.Windows.Forms.Button();
            this.labelStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelCaptions
            // 
            this.labelCaptions.Location = new System.Drawing.Point(12, 12);
            this.labelCaptions.Name = "labelCaptions";
            this.labelCaptions.Size = new System.Drawing.Size(100, 130);
            this.labelCaptions.Text = "Model:\nPCB version:\nBIOS date:\nBIOS maker:\nCPU:\nOS:\nVGA:\nDetected:";
            // 
            // labelValues
            // 
            this.labelValues.Location = new System.Drawing.Point(112, 12);
            this.labelValues.Name = "labelValues";
            this.labelValues.Size = new System.Drawing.Size(460, 130);
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnVersion,
            this.columnName,
            this.columnSize});
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(12, 150);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(560, 150);
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnVersion
            // 
            this.columnVersion.Text = "Release date / Version";
            this.columnVersion.Width = 160;
            // 
            // columnName
            // 
            this.columnName.Text = "Name";
            this.columnName.Width = 280;
            // 
            // columnSize
            // 
            this.columnSize.Text = "Size";
            this.columnSize.Width = 100;
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.Location = new System.Drawing.Point(416, 308);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(75, 23);
            this.buttonUpdate.Text = "Update";
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // buttonAbout
            // 
            this.buttonAbout.Location = new System.Drawing.Point(497, 308);
            this.buttonAbout.Name = "buttonAbout";
            this.buttonAbout.Size = new System.Drawing.Size(75, 23);
            this.buttonAbout.Text = "About";
            this.buttonAbout.Click += new System.EventHandler(this.buttonAbout_Click);
            // 
            // labelStatus
            // 
            this.labelStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(584, 22);
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(584, 361);
            this.Controls.Add(this.labelCaptions);
            this.Controls.Add(this.labelValues);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.buttonAbout);
            this.Controls.Add(this.labelStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelCaptions;
        private System.Windows.Forms.Label labelValues;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnVersion;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnSize;
        private System.Windows.Forms.Button buttonUpdate;
        private System.Windows.Forms.Button buttonAbout;
        private System.Windows.Forms.Label labelStatus;
    }
}
