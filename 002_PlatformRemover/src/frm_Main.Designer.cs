namespace Platform_Remover
{
    partial class frm_Main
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_Main));
            this.bckgrdWorker_Undeploy = new System.ComponentModel.BackgroundWorker();
            this.panel_Buttons = new System.Windows.Forms.Panel();
            this.checkBox_Remove_SMC_Logger_Groups = new System.Windows.Forms.CheckBox();
            this.btn_CloseApplication = new System.Windows.Forms.Button();
            this.btn_Remove_Platform = new System.Windows.Forms.Button();
            this.panel_Logger = new System.Windows.Forms.Panel();
            this.ucAdvLogger1 = new AdvLogger.ucAdvLogger();
            this.tableLayoutPanel_Main = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel_Buttons.SuspendLayout();
            this.panel_Logger.SuspendLayout();
            this.tableLayoutPanel_Main.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // bckgrdWorker_Undeploy
            // 
            this.bckgrdWorker_Undeploy.WorkerReportsProgress = true;
            this.bckgrdWorker_Undeploy.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bckgrdWorker_Undeploy_DoWork);
            this.bckgrdWorker_Undeploy.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bckgrdWorker_Undeploy_RunWorkerCompleted);
            this.bckgrdWorker_Undeploy.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bckgrdWorker_Undeploy_ProgressChanged);
            // 
            // panel_Buttons
            // 
            this.panel_Buttons.Controls.Add(this.checkBox_Remove_SMC_Logger_Groups);
            this.panel_Buttons.Controls.Add(this.btn_CloseApplication);
            this.panel_Buttons.Controls.Add(this.btn_Remove_Platform);
            this.panel_Buttons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Buttons.Location = new System.Drawing.Point(3, 3);
            this.panel_Buttons.Name = "panel_Buttons";
            this.panel_Buttons.Size = new System.Drawing.Size(842, 54);
            this.panel_Buttons.TabIndex = 1;
            // 
            // checkBox_Remove_SMC_Logger_Groups
            // 
            this.checkBox_Remove_SMC_Logger_Groups.AutoSize = true;
            this.checkBox_Remove_SMC_Logger_Groups.Checked = true;
            this.checkBox_Remove_SMC_Logger_Groups.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Remove_SMC_Logger_Groups.Location = new System.Drawing.Point(328, 10);
            this.checkBox_Remove_SMC_Logger_Groups.Name = "checkBox_Remove_SMC_Logger_Groups";
            this.checkBox_Remove_SMC_Logger_Groups.Size = new System.Drawing.Size(165, 17);
            this.checkBox_Remove_SMC_Logger_Groups.TabIndex = 3;
            this.checkBox_Remove_SMC_Logger_Groups.Text = "Remove SMC Logger Groups";
            this.checkBox_Remove_SMC_Logger_Groups.UseVisualStyleBackColor = true;
            // 
            // btn_CloseApplication
            // 
            this.btn_CloseApplication.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.btn_CloseApplication.Location = new System.Drawing.Point(575, 3);
            this.btn_CloseApplication.Name = "btn_CloseApplication";
            this.btn_CloseApplication.Size = new System.Drawing.Size(267, 40);
            this.btn_CloseApplication.TabIndex = 2;
            this.btn_CloseApplication.Text = "Close";
            this.btn_CloseApplication.UseVisualStyleBackColor = true;
            this.btn_CloseApplication.Click += new System.EventHandler(this.btn_CloseApplication_Click);
            // 
            // btn_Remove_Platform
            // 
            this.btn_Remove_Platform.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.btn_Remove_Platform.Location = new System.Drawing.Point(-3, 0);
            this.btn_Remove_Platform.Name = "btn_Remove_Platform";
            this.btn_Remove_Platform.Size = new System.Drawing.Size(293, 43);
            this.btn_Remove_Platform.TabIndex = 1;
            this.btn_Remove_Platform.Text = "Remove Platform";
            this.btn_Remove_Platform.UseVisualStyleBackColor = true;
            this.btn_Remove_Platform.Click += new System.EventHandler(this.btn_Undeploy_Platform_Click);
            // 
            // panel_Logger
            // 
            this.panel_Logger.Controls.Add(this.ucAdvLogger1);
            this.panel_Logger.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Logger.Location = new System.Drawing.Point(3, 63);
            this.panel_Logger.Name = "panel_Logger";
            this.panel_Logger.Size = new System.Drawing.Size(842, 176);
            this.panel_Logger.TabIndex = 0;
            // 
            // ucAdvLogger1
            // 
            this.ucAdvLogger1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucAdvLogger1.Location = new System.Drawing.Point(0, 0);
            this.ucAdvLogger1.Name = "ucAdvLogger1";
            this.ucAdvLogger1.Size = new System.Drawing.Size(842, 176);
            this.ucAdvLogger1.TabIndex = 4;
            // 
            // tableLayoutPanel_Main
            // 
            this.tableLayoutPanel_Main.ColumnCount = 1;
            this.tableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Logger, 0, 1);
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Buttons, 0, 0);
            this.tableLayoutPanel_Main.Controls.Add(this.panel1, 0, 2);
            this.tableLayoutPanel_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_Main.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_Main.Name = "tableLayoutPanel_Main";
            this.tableLayoutPanel_Main.RowCount = 3;
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 260F));
            this.tableLayoutPanel_Main.Size = new System.Drawing.Size(848, 502);
            this.tableLayoutPanel_Main.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.richTextBox1);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 245);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(842, 254);
            this.panel1.TabIndex = 2;
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(3, 20);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(830, 61);
            this.richTextBox1.TabIndex = 6;
            this.richTextBox1.Text = "";
            this.richTextBox1.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Platform_Remover.Properties.Resources.Undeploy2;
            this.pictureBox1.Location = new System.Drawing.Point(142, 87);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(703, 184);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // frm_Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(848, 502);
            this.Controls.Add(this.tableLayoutPanel_Main);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_Main";
            this.Text = "Platform Remover";
            this.Load += new System.EventHandler(this.frm_Main_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frm_Main_FormClosing);
            this.panel_Buttons.ResumeLayout(false);
            this.panel_Buttons.PerformLayout();
            this.panel_Logger.ResumeLayout(false);
            this.tableLayoutPanel_Main.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.BackgroundWorker bckgrdWorker_Undeploy;
        private System.Windows.Forms.Panel panel_Buttons;
        private System.Windows.Forms.Button btn_CloseApplication;
        private System.Windows.Forms.Button btn_Remove_Platform;
        private System.Windows.Forms.Panel panel_Logger;
        private AdvLogger.ucAdvLogger ucAdvLogger1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Main;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.CheckBox checkBox_Remove_SMC_Logger_Groups;


    }
}
