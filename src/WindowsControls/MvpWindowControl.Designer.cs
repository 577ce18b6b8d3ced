namespace MelvaRa.WindowsControls
{
    partial class MvpWindowControl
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
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.Name = "MvpWindowControl";
            this.Size = new System.Drawing.Size(315, 284);
            this.Load += new System.EventHandler(this.MvpWindowrControl_Load);
            this.SizeChanged += new System.EventHandler(this.MvpWindowControl_SizeChanged);
            this.ResumeLayout(false);
        }
    }
}
