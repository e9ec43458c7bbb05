using System.Windows.Forms;

namespace Installation_Checking_Tool
{
    partial class FormSelectReader
    {
        private System.ComponentModel.IContainer components = null;
        private Label LabelReader;
        private ComboBox ComboBoxReader;
        private Button ButtonOK;
        private Button ButtonCancel;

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
            this.LabelReader = new System.Windows.Forms.Label();
            this.ComboBoxReader = new System.Windows.Forms.ComboBox();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LabelReader
            // 
            this.LabelReader.AutoSize = true;
            this.LabelReader.Location = new System.Drawing.Point(14, 18);
            this.LabelReader.Name = "LabelReader";
            this.LabelReader.Size = new System.Drawing.Size(73, 13);
            this.LabelReader.TabIndex = 0;
            this.LabelReader.Text = "Reader Name";
            // 
            // ComboBoxReader
            // 
            this.ComboBoxReader.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxReader.Items.AddRange(new object[] {
            "ACR39U",
            "ACR1251CL",
            "ACR1251DI"});
            this.ComboBoxReader.Location = new System.Drawing.Point(110, 15);
            this.ComboBoxReader.Name = "ComboBoxReader";
            this.ComboBoxReader.Size = new System.Drawing.Size(150, 21);
            this.ComboBoxReader.TabIndex = 1;
            this.ComboBoxReader.SelectedIndexChanged += new System.EventHandler(this.ComboBoxReader_SelectedIndexChanged);
            // 
            // ButtonOK
            // 
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Enabled = false;
            this.ButtonOK.Location = new System.Drawing.Point(104, 52);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 2;
            this.ButtonOK.Text = "OK";
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(185, 52);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 3;
            this.ButtonCancel.Text = "Cancel";
            // 
            // FormSelectReader
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(274, 88);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.ComboBoxReader);
            this.Controls.Add(this.LabelReader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSelectReader";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Reader";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
