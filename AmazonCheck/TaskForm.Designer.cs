namespace AmazonCheck
{
    partial class TaskForm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskForm));
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip_TaskTray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_Visible = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Option = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_View = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_CheckEnable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip_TaskTray.SuspendLayout();
            this.SuspendLayout();
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip_TaskTray;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "AmazonCheck";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            // 
            // contextMenuStrip_TaskTray
            // 
            this.contextMenuStrip_TaskTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Visible,
            this.toolStripMenuItem_Option,
            this.toolStripMenuItem_View,
            this.toolStripSeparator1,
            this.toolStripMenuItem_CheckEnable,
            this.toolStripSeparator2,
            this.toolStripMenuItem_Exit});
            this.contextMenuStrip_TaskTray.Name = "contextMenuStrip_TaskTray";
            this.contextMenuStrip_TaskTray.Size = new System.Drawing.Size(206, 126);
            this.contextMenuStrip_TaskTray.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_TaskTray_Opening);
            // 
            // toolStripMenuItem_Visible
            // 
            this.toolStripMenuItem_Visible.Name = "toolStripMenuItem_Visible";
            this.toolStripMenuItem_Visible.Size = new System.Drawing.Size(205, 22);
            this.toolStripMenuItem_Visible.Text = "メインフォームの起動(&M)";
            this.toolStripMenuItem_Visible.Click += new System.EventHandler(this.toolStripMenuItem_Visible_Click);
            // 
            // toolStripMenuItem_Option
            // 
            this.toolStripMenuItem_Option.Name = "toolStripMenuItem_Option";
            this.toolStripMenuItem_Option.Size = new System.Drawing.Size(205, 22);
            this.toolStripMenuItem_Option.Text = "オプション(&O)";
            this.toolStripMenuItem_Option.Click += new System.EventHandler(this.toolStripMenuItem_Option_Click);
            // 
            // toolStripMenuItem_View
            // 
            this.toolStripMenuItem_View.Name = "toolStripMenuItem_View";
            this.toolStripMenuItem_View.Size = new System.Drawing.Size(205, 22);
            this.toolStripMenuItem_View.Text = "簡易更新リストの表示";
            this.toolStripMenuItem_View.Visible = false;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(202, 6);
            // 
            // toolStripMenuItem_CheckEnable
            // 
            this.toolStripMenuItem_CheckEnable.Name = "toolStripMenuItem_CheckEnable";
            this.toolStripMenuItem_CheckEnable.Size = new System.Drawing.Size(205, 22);
            this.toolStripMenuItem_CheckEnable.Text = "定期新作チェックの有効(&C)";
            this.toolStripMenuItem_CheckEnable.Click += new System.EventHandler(this.toolStripMenuItem_CheckEnable_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(202, 6);
            // 
            // toolStripMenuItem_Exit
            // 
            this.toolStripMenuItem_Exit.Name = "toolStripMenuItem_Exit";
            this.toolStripMenuItem_Exit.Size = new System.Drawing.Size(205, 22);
            this.toolStripMenuItem_Exit.Text = "終了(&X)";
            this.toolStripMenuItem_Exit.Click += new System.EventHandler(this.toolStripMenuItem_Exit_Click);
            // 
            // TaskForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Name = "TaskForm";
            this.Text = "Form1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TaskForm_FormClosing);
            this.Load += new System.EventHandler(this.TaskForm_Load);
            this.contextMenuStrip_TaskTray.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_TaskTray;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Exit;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Visible;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_CheckEnable;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_View;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Option;
    }
}
