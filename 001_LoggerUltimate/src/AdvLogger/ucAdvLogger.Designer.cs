namespace AdvLogger
{
    partial class ucAdvLogger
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
            this.listView_Logger = new System.Windows.Forms.ListView();
            this.columnHeader_Date = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Time = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Compoment = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Code = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Message = new System.Windows.Forms.ColumnHeader();
            this.tableLayoutPanel_Main = new System.Windows.Forms.TableLayoutPanel();
            this.toolStrip_Main = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tableLayoutPanel_Main.SuspendLayout();
            this.toolStrip_Main.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView_Logger
            // 
            this.listView_Logger.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_Date,
            this.columnHeader_Time,
            this.columnHeader_Compoment,
            this.columnHeader_Code,
            this.columnHeader_Message});
            this.listView_Logger.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView_Logger.FullRowSelect = true;
            this.listView_Logger.Location = new System.Drawing.Point(3, 3);
            this.listView_Logger.Name = "listView_Logger";
            this.listView_Logger.Size = new System.Drawing.Size(814, 442);
            this.listView_Logger.TabIndex = 0;
            this.listView_Logger.UseCompatibleStateImageBehavior = false;
            this.listView_Logger.View = System.Windows.Forms.View.Details;
            this.listView_Logger.Click += new System.EventHandler(this.listView_Logger_Click);
            // 
            // columnHeader_Date
            // 
            this.columnHeader_Date.Text = "Date";
            this.columnHeader_Date.Width = 80;
            // 
            // columnHeader_Time
            // 
            this.columnHeader_Time.Text = "Time";
            this.columnHeader_Time.Width = 92;
            // 
            // columnHeader_Compoment
            // 
            this.columnHeader_Compoment.Text = "Component";
            this.columnHeader_Compoment.Width = 102;
            // 
            // columnHeader_Code
            // 
            this.columnHeader_Code.Text = "Code";
            // 
            // columnHeader_Message
            // 
            this.columnHeader_Message.Text = "Message";
            this.columnHeader_Message.Width = 670;
            // 
            // tableLayoutPanel_Main
            // 
            this.tableLayoutPanel_Main.ColumnCount = 1;
            this.tableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.Controls.Add(this.listView_Logger, 0, 0);
            this.tableLayoutPanel_Main.Controls.Add(this.toolStrip_Main, 0, 1);
            this.tableLayoutPanel_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_Main.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_Main.Name = "tableLayoutPanel_Main";
            this.tableLayoutPanel_Main.RowCount = 2;
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel_Main.Size = new System.Drawing.Size(820, 468);
            this.tableLayoutPanel_Main.TabIndex = 1;
            // 
            // toolStrip_Main
            // 
            this.toolStrip_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1});
            this.toolStrip_Main.Location = new System.Drawing.Point(0, 448);
            this.toolStrip_Main.Name = "toolStrip_Main";
            this.toolStrip_Main.Size = new System.Drawing.Size(820, 20);
            this.toolStrip_Main.TabIndex = 1;
            this.toolStrip_Main.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(10, 17);
            this.toolStripLabel1.Text = " ";
            // 
            // ucAdvLogger
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel_Main);
            this.Name = "ucAdvLogger";
            this.Size = new System.Drawing.Size(820, 468);
            this.tableLayoutPanel_Main.ResumeLayout(false);
            this.tableLayoutPanel_Main.PerformLayout();
            this.toolStrip_Main.ResumeLayout(false);
            this.toolStrip_Main.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView listView_Logger;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Main;
        private System.Windows.Forms.ToolStrip toolStrip_Main;
        private System.Windows.Forms.ColumnHeader columnHeader_Date;
        private System.Windows.Forms.ColumnHeader columnHeader_Time;
        private System.Windows.Forms.ColumnHeader columnHeader_Compoment;
        private System.Windows.Forms.ColumnHeader columnHeader_Message;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ColumnHeader columnHeader_Code;
    }
}
