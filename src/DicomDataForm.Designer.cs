namespace com.soltalin.medical.jalvelor
{
    partial class DicomDataForm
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
            this.lvDatas = new System.Windows.Forms.ListView();
            this.tag = new System.Windows.Forms.ColumnHeader();
            this.Value = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvDatas
            // 
            this.lvDatas.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.tag,
            this.Value});
            this.lvDatas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvDatas.FullRowSelect = true;
            this.lvDatas.Location = new System.Drawing.Point(0, 0);
            this.lvDatas.MultiSelect = false;
            this.lvDatas.Name = "lvDatas";
            this.lvDatas.Size = new System.Drawing.Size(833, 391);
            this.lvDatas.TabIndex = 0;
            this.lvDatas.UseCompatibleStateImageBehavior = false;
            this.lvDatas.View = System.Windows.Forms.View.Details;
            this.lvDatas.DoubleClick += new System.EventHandler(this.lvDatas_DoubleClick);
            // 
            // tag
            // 
            this.tag.Text = "标签";
            this.tag.Width = 300;
            // 
            // Value
            // 
            this.Value.Text = "值";
            this.Value.Width = 487;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 340);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(833, 51);
            this.panel1.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(707, 16);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(625, 16);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // DicomDataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(833, 391);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lvDatas);
            this.Name = "DicomDataForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "标签选择";
            this.Load += new System.EventHandler(this.DicomDataForm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ListView lvDatas;
        private System.Windows.Forms.ColumnHeader tag;
        private System.Windows.Forms.ColumnHeader Value;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
    }
}
