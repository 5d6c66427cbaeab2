namespace PictureViewer
{
    partial class PictureViewer
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PictureViewer));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_Save = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Open = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Print = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton_Copy = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItem_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_CopyUrl = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton_Back = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Front = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_SaveFormat = new System.Windows.Forms.ToolStripButton();
            this.ToolStripDropDownButton_Location = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItem_Free = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ScaleFit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Fit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_Init = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton_Move = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Rotate = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel_Index = new System.Windows.Forms.ToolStripLabel();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_Save,
            this.toolStripButton_Open,
            this.toolStripButton_Print,
            this.toolStripDropDownButton_Copy,
            this.toolStripSeparator4,
            this.toolStripButton_Back,
            this.toolStripLabel_Index,
            this.toolStripButton_Front,
            this.toolStripSeparator3,
            this.toolStripButton_SaveFormat,
            this.ToolStripDropDownButton_Location,
            this.toolStripSeparator2,
            this.toolStripButton_Move,
            this.toolStripButton_Rotate});
            this.toolStrip1.Location = new System.Drawing.Point(9, 11);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(324, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.Visible = false;
            this.toolStrip1.MouseLeave += new System.EventHandler(this.toolStrip1_MouseLeave);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton_Save
            // 
            this.toolStripButton_Save.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Save.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Save.Image")));
            this.toolStripButton_Save.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Save.Name = "toolStripButton_Save";
            this.toolStripButton_Save.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Save.Text = "保存(&S)";
            this.toolStripButton_Save.Click += new System.EventHandler(this.toolStripButton_Save_Click);
            // 
            // toolStripButton_Open
            // 
            this.toolStripButton_Open.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Open.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Open.Image")));
            this.toolStripButton_Open.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Open.Name = "toolStripButton_Open";
            this.toolStripButton_Open.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Open.Text = "開く(&O)";
            this.toolStripButton_Open.Click += new System.EventHandler(this.toolStripButton_Open_Click);
            // 
            // toolStripButton_Print
            // 
            this.toolStripButton_Print.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Print.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Print.Image")));
            this.toolStripButton_Print.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Print.Name = "toolStripButton_Print";
            this.toolStripButton_Print.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Print.Text = "印刷(&P)";
            this.toolStripButton_Print.Click += new System.EventHandler(this.toolStripButton_Print_Click);
            // 
            // toolStripDropDownButton_Copy
            // 
            this.toolStripDropDownButton_Copy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton_Copy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Copy,
            this.toolStripMenuItem_CopyUrl});
            this.toolStripDropDownButton_Copy.Image = global::PictureViewer.Properties.Resources.CopyHS1;
            this.toolStripDropDownButton_Copy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton_Copy.Name = "toolStripDropDownButton_Copy";
            this.toolStripDropDownButton_Copy.Size = new System.Drawing.Size(29, 22);
            this.toolStripDropDownButton_Copy.Text = "コピー";
            // 
            // toolStripMenuItem_Copy
            // 
            this.toolStripMenuItem_Copy.Name = "toolStripMenuItem_Copy";
            this.toolStripMenuItem_Copy.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem_Copy.Text = "イメージ";
            this.toolStripMenuItem_Copy.Click += new System.EventHandler(this.toolStripButton_Copy_Click);
            // 
            // toolStripMenuItem_CopyUrl
            // 
            this.toolStripMenuItem_CopyUrl.Name = "toolStripMenuItem_CopyUrl";
            this.toolStripMenuItem_CopyUrl.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem_CopyUrl.Text = "URL";
            this.toolStripMenuItem_CopyUrl.Click += new System.EventHandler(this.toolStripMenuItem_CopyUrl_Click);
            // 
            // toolStripButton_Back
            // 
            this.toolStripButton_Back.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Back.Enabled = false;
            this.toolStripButton_Back.Image = global::PictureViewer.Properties.Resources.DataContainer_MovePreviousHS;
            this.toolStripButton_Back.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Back.Name = "toolStripButton_Back";
            this.toolStripButton_Back.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Back.Text = "前の画像へ";
            this.toolStripButton_Back.Click += new System.EventHandler(this.toolStripButton_Back_Click);
            // 
            // toolStripButton_Front
            // 
            this.toolStripButton_Front.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Front.Enabled = false;
            this.toolStripButton_Front.Image = global::PictureViewer.Properties.Resources.DataContainer_MoveNextHS;
            this.toolStripButton_Front.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Front.Name = "toolStripButton_Front";
            this.toolStripButton_Front.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Front.Text = "次の画像へ";
            this.toolStripButton_Front.Click += new System.EventHandler(this.toolStripButton_Front_Click);
            // 
            // toolStripButton_SaveFormat
            // 
            this.toolStripButton_SaveFormat.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_SaveFormat.Image = global::PictureViewer.Properties.Resources.Resource_Bitmap;
            this.toolStripButton_SaveFormat.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_SaveFormat.Name = "toolStripButton_SaveFormat";
            this.toolStripButton_SaveFormat.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_SaveFormat.Text = "表示どおりに保存";
            this.toolStripButton_SaveFormat.Click += new System.EventHandler(this.toolStripButton_SaveFormat_Click);
            // 
            // ToolStripDropDownButton_Location
            // 
            this.ToolStripDropDownButton_Location.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripDropDownButton_Location.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Free,
            this.toolStripMenuItem_ScaleFit,
            this.toolStripMenuItem_Fit,
            this.toolStripSeparator1,
            this.toolStripMenuItem_Init});
            this.ToolStripDropDownButton_Location.Image = global::PictureViewer.Properties.Resources.search;
            this.ToolStripDropDownButton_Location.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripDropDownButton_Location.Name = "ToolStripDropDownButton_Location";
            this.ToolStripDropDownButton_Location.Size = new System.Drawing.Size(29, 22);
            this.ToolStripDropDownButton_Location.Text = "ロケーション";
            // 
            // toolStripMenuItem_Free
            // 
            this.toolStripMenuItem_Free.Name = "toolStripMenuItem_Free";
            this.toolStripMenuItem_Free.Size = new System.Drawing.Size(175, 22);
            this.toolStripMenuItem_Free.Text = "標準";
            this.toolStripMenuItem_Free.Click += new System.EventHandler(this.toolStripMenuItem_Free_Click);
            // 
            // toolStripMenuItem_ScaleFit
            // 
            this.toolStripMenuItem_ScaleFit.Name = "toolStripMenuItem_ScaleFit";
            this.toolStripMenuItem_ScaleFit.Size = new System.Drawing.Size(175, 22);
            this.toolStripMenuItem_ScaleFit.Text = "枠の大きさにあわせる";
            this.toolStripMenuItem_ScaleFit.Click += new System.EventHandler(this.toolStripMenuItem_ScaleFit_Click);
            // 
            // toolStripMenuItem_Fit
            // 
            this.toolStripMenuItem_Fit.Name = "toolStripMenuItem_Fit";
            this.toolStripMenuItem_Fit.Size = new System.Drawing.Size(175, 22);
            this.toolStripMenuItem_Fit.Text = "すべて表示する";
            this.toolStripMenuItem_Fit.Click += new System.EventHandler(this.toolStripMenuItem_Fit_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(172, 6);
            // 
            // toolStripMenuItem_Init
            // 
            this.toolStripMenuItem_Init.Name = "toolStripMenuItem_Init";
            this.toolStripMenuItem_Init.Size = new System.Drawing.Size(175, 22);
            this.toolStripMenuItem_Init.Text = "初期化";
            this.toolStripMenuItem_Init.Click += new System.EventHandler(this.toolStripMenuItem_Init_Click);
            // 
            // toolStripButton_Move
            // 
            this.toolStripButton_Move.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Move.Image = global::PictureViewer.Properties.Resources.RightArrow2HS;
            this.toolStripButton_Move.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Move.Name = "toolStripButton_Move";
            this.toolStripButton_Move.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Move.Text = "移動";
            this.toolStripButton_Move.Click += new System.EventHandler(this.toolStripButton_Move_Click);
            // 
            // toolStripButton_Rotate
            // 
            this.toolStripButton_Rotate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Rotate.Image = global::PictureViewer.Properties.Resources.RepeatHS;
            this.toolStripButton_Rotate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Rotate.Name = "toolStripButton_Rotate";
            this.toolStripButton_Rotate.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Rotate.Text = "回転";
            this.toolStripButton_Rotate.Click += new System.EventHandler(this.toolStripButton_Rotate_Click);
            // 
            // toolStripLabel_Index
            // 
            this.toolStripLabel_Index.Enabled = false;
            this.toolStripLabel_Index.Name = "toolStripLabel_Index";
            this.toolStripLabel_Index.Size = new System.Drawing.Size(23, 22);
            this.toolStripLabel_Index.Text = "-/0";
            // 
            // PictureViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip1);
            this.MinimumSize = new System.Drawing.Size(50, 50);
            this.Name = "PictureViewer";
            this.Size = new System.Drawing.Size(235, 56);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureViewer_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PictureViewer_MouseMove);
            this.Resize += new System.EventHandler(this.PictureViewer_Resize);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PictureViewer_Paint);
            this.MouseLeave += new System.EventHandler(this.PictureViewer_MouseLeave);
            this.MouseHover += new System.EventHandler(this.PictureViewer_MouseHover);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton_Save;
        private System.Windows.Forms.ToolStripButton toolStripButton_Print;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButton_Open;
        private System.Windows.Forms.ToolStripButton toolStripButton_SaveFormat;
        private System.Windows.Forms.ToolStripButton toolStripButton_Move;
        private System.Windows.Forms.ToolStripButton toolStripButton_Rotate;
        private System.Windows.Forms.ToolStripDropDownButton ToolStripDropDownButton_Location;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Free;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ScaleFit;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Fit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Init;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButton_Back;
        private System.Windows.Forms.ToolStripButton toolStripButton_Front;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton_Copy;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Copy;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_CopyUrl;
        private System.Windows.Forms.ToolStripLabel toolStripLabel_Index;
    }
}
