namespace TianMaoTaoBao_WholePage
{
    partial class ChildForm1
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lv_DpShow = new System.Windows.Forms.ListView();
            this.ch_1 = new System.Windows.Forms.ColumnHeader();
            this.ch_2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(275, 28);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1325, 654);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "等待嵌入";
            // 
            // lv_DpShow
            // 
            this.lv_DpShow.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.ch_1,
            this.ch_2,
            this.columnHeader1});
            this.lv_DpShow.FullRowSelect = true;
            this.lv_DpShow.GridLines = true;
            this.lv_DpShow.HideSelection = false;
            this.lv_DpShow.Location = new System.Drawing.Point(11, 28);
            this.lv_DpShow.Margin = new System.Windows.Forms.Padding(2);
            this.lv_DpShow.Name = "lv_DpShow";
            this.lv_DpShow.Size = new System.Drawing.Size(235, 549);
            this.lv_DpShow.TabIndex = 22;
            this.lv_DpShow.UseCompatibleStateImageBehavior = false;
            this.lv_DpShow.View = System.Windows.Forms.View.Details;
            this.lv_DpShow.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lv_DpShow_MouseClick);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "序号";
            this.columnHeader2.Width = 40;
            // 
            // ch_1
            // 
            this.ch_1.Text = "店铺名称";
            this.ch_1.Width = 80;
            // 
            // ch_2
            // 
            this.ch_2.Text = "店铺状态";
            this.ch_2.Width = 72;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "未读";
            this.columnHeader1.Width = 70;
            // 
            // ChildForm1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1684, 712);
            this.Controls.Add(this.lv_DpShow);
            this.Controls.Add(this.groupBox1);
            this.Name = "ChildForm1";
            this.Text = "ChildForm1";
            this.Load += new System.EventHandler(this.ChildForm1_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListView lv_DpShow;
        private System.Windows.Forms.ColumnHeader ch_1;
        private System.Windows.Forms.ColumnHeader ch_2;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
    }
}
