namespace torneTec.Visualization.Instruments.Adapter
{
    partial class PointConnectionControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.rb_Forward = new System.Windows.Forms.RadioButton();
            this.rb_Backward = new System.Windows.Forms.RadioButton();
            this.rb_Direct = new System.Windows.Forms.RadioButton();
            this.rb_None = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // rb_Forward
            // 
            this.rb_Forward.AutoSize = true;
            this.rb_Forward.Location = new System.Drawing.Point(5, 6);
            this.rb_Forward.Name = "rb_Forward";
            this.rb_Forward.Size = new System.Drawing.Size(63, 17);
            this.rb_Forward.TabIndex = 0;
            this.rb_Forward.TabStop = true;
            this.rb_Forward.Text = "Forward";
            this.rb_Forward.UseVisualStyleBackColor = true;
            this.rb_Forward.MouseMove += new System.Windows.Forms.MouseEventHandler(this.rb_MouseMove);
            this.rb_Forward.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rb_MouseClick);
            this.rb_Forward.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rb_KeyDown);
            // 
            // rb_Backward
            // 
            this.rb_Backward.AutoSize = true;
            this.rb_Backward.Location = new System.Drawing.Point(5, 29);
            this.rb_Backward.Name = "rb_Backward";
            this.rb_Backward.Size = new System.Drawing.Size(73, 17);
            this.rb_Backward.TabIndex = 1;
            this.rb_Backward.TabStop = true;
            this.rb_Backward.Text = "Backward";
            this.rb_Backward.UseVisualStyleBackColor = true;
            this.rb_Backward.MouseMove += new System.Windows.Forms.MouseEventHandler(this.rb_MouseMove);
            this.rb_Backward.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rb_MouseClick);
            this.rb_Backward.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rb_KeyDown);
            // 
            // rb_Direct
            // 
            this.rb_Direct.AutoSize = true;
            this.rb_Direct.Location = new System.Drawing.Point(5, 52);
            this.rb_Direct.Name = "rb_Direct";
            this.rb_Direct.Size = new System.Drawing.Size(53, 17);
            this.rb_Direct.TabIndex = 2;
            this.rb_Direct.TabStop = true;
            this.rb_Direct.Text = "Direct";
            this.rb_Direct.UseVisualStyleBackColor = true;
            this.rb_Direct.MouseMove += new System.Windows.Forms.MouseEventHandler(this.rb_MouseMove);
            this.rb_Direct.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rb_MouseClick);
            this.rb_Direct.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rb_KeyDown);
            // 
            // rb_None
            // 
            this.rb_None.AutoSize = true;
            this.rb_None.Checked = true;
            this.rb_None.Location = new System.Drawing.Point(5, 75);
            this.rb_None.Name = "rb_None";
            this.rb_None.Size = new System.Drawing.Size(51, 17);
            this.rb_None.TabIndex = 3;
            this.rb_None.TabStop = true;
            this.rb_None.Text = "None";
            this.rb_None.UseVisualStyleBackColor = true;
            this.rb_None.MouseMove += new System.Windows.Forms.MouseEventHandler(this.rb_MouseMove);
            this.rb_None.MouseClick += new System.Windows.Forms.MouseEventHandler(this.rb_MouseClick);
            this.rb_None.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rb_KeyDown);
            // 
            // PointConnectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rb_None);
            this.Controls.Add(this.rb_Direct);
            this.Controls.Add(this.rb_Backward);
            this.Controls.Add(this.rb_Forward);
            this.Name = "PointConnectionControl";
            this.Size = new System.Drawing.Size(241, 97);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.RadioButton rb_Forward;
        private System.Windows.Forms.RadioButton rb_Backward;
        private System.Windows.Forms.RadioButton rb_Direct;
        private System.Windows.Forms.RadioButton rb_None;
    }
}
