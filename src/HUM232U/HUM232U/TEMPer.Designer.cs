namespace HUM232U
{
    partial class TEMPer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TEMPer));
            this.lbTemp = new System.Windows.Forms.Label();
            this.lblTemperature = new System.Windows.Forms.Label();
            this.lbHum = new System.Windows.Forms.Label();
            this.lblHumidity = new System.Windows.Forms.Label();
            this.lbDew = new System.Windows.Forms.Label();
            this.lblDew = new System.Windows.Forms.Label();
            this.lbMax = new System.Windows.Forms.Label();
            this.lblMax = new System.Windows.Forms.Label();
            this.lbMin = new System.Windows.Forms.Label();
            this.lblMin = new System.Windows.Forms.Label();
            this.lbAvg = new System.Windows.Forms.Label();
            this.lblAvg = new System.Windows.Forms.Label();
            this.btnSetting = new System.Windows.Forms.Button();
            this.btnEmail = new System.Windows.Forms.Button();
            this.richTextBox_log = new System.Windows.Forms.RichTextBox();
            this.timer_read = new System.Windows.Forms.Timer(this.components);
            this.timer_ui = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lbTemp
            // 
            this.lbTemp.Location = new System.Drawing.Point(12, 15);
            this.lbTemp.Name = "lbTemp";
            this.lbTemp.Size = new System.Drawing.Size(110, 20);
            resources.ApplyResources(this.lbTemp, "lbTemp");
            // 
            // lblTemperature
            // 
            this.lblTemperature.Location = new System.Drawing.Point(130, 15);
            this.lblTemperature.Name = "lblTemperature";
            this.lblTemperature.Size = new System.Drawing.Size(150, 20);
            // 
            // lbHum
            // 
            this.lbHum.Location = new System.Drawing.Point(12, 43);
            this.lbHum.Name = "lbHum";
            this.lbHum.Size = new System.Drawing.Size(110, 20);
            resources.ApplyResources(this.lbHum, "lbHum");
            // 
            // lblHumidity
            // 
            this.lblHumidity.Location = new System.Drawing.Point(130, 43);
            this.lblHumidity.Name = "lblHumidity";
            this.lblHumidity.Size = new System.Drawing.Size(150, 20);
            // 
            // lbDew
            // 
            this.lbDew.Location = new System.Drawing.Point(12, 71);
            this.lbDew.Name = "lbDew";
            this.lbDew.Size = new System.Drawing.Size(110, 20);
            resources.ApplyResources(this.lbDew, "lbDew");
            // 
            // lblDew
            // 
            this.lblDew.Location = new System.Drawing.Point(130, 71);
            this.lblDew.Name = "lblDew";
            this.lblDew.Size = new System.Drawing.Size(150, 20);
            // 
            // lbMax
            // 
            this.lbMax.Location = new System.Drawing.Point(12, 99);
            this.lbMax.Name = "lbMax";
            this.lbMax.Size = new System.Drawing.Size(110, 20);
            resources.ApplyResources(this.lbMax, "lbMax");
            // 
            // lblMax
            // 
            this.lblMax.Location = new System.Drawing.Point(130, 99);
            this.lblMax.Name = "lblMax";
            this.lblMax.Size = new System.Drawing.Size(150, 20);
            // 
            // lbMin
            // 
            this.lbMin.Location = new System.Drawing.Point(12, 127);
            this.lbMin.Name = "lbMin";
            this.lbMin.Size = new System.Drawing.Size(110, 20);
            resources.ApplyResources(this.lbMin, "lbMin");
            // 
            // lblMin
            // 
            this.lblMin.Location = new System.Drawing.Point(130, 127);
            this.lblMin.Name = "lblMin";
            this.lblMin.Size = new System.Drawing.Size(150, 20);
            // 
            // lbAvg
            // 
            this.lbAvg.Location = new System.Drawing.Point(12, 155);
            this.lbAvg.Name = "lbAvg";
            this.lbAvg.Size = new System.Drawing.Size(110, 20);
            resources.ApplyResources(this.lbAvg, "lbAvg");
            // 
            // lblAvg
            // 
            this.lblAvg.Location = new System.Drawing.Point(130, 155);
            this.lblAvg.Name = "lblAvg";
            this.lblAvg.Size = new System.Drawing.Size(150, 20);
            // 
            // btnSetting
            // 
            this.btnSetting.Location = new System.Drawing.Point(300, 12);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(108, 28);
            resources.ApplyResources(this.btnSetting, "btnSetting");
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // btnEmail
            // 
            this.btnEmail.Location = new System.Drawing.Point(300, 48);
            this.btnEmail.Name = "btnEmail";
            this.btnEmail.Size = new System.Drawing.Size(108, 28);
            resources.ApplyResources(this.btnEmail, "btnEmail");
            this.btnEmail.UseVisualStyleBackColor = true;
            this.btnEmail.Click += new System.EventHandler(this.btnEmail_Click);
            // 
            // richTextBox_log
            // 
            this.richTextBox_log.Location = new System.Drawing.Point(12, 190);
            this.richTextBox_log.Name = "richTextBox_log";
            this.richTextBox_log.ReadOnly = true;
            this.richTextBox_log.Size = new System.Drawing.Size(396, 140);
            // 
            // timer_read
            // 
            this.timer_read.Tick += new System.EventHandler(this.timer_read_Tick);
            // 
            // timer_ui
            // 
            this.timer_ui.Interval = 500;
            this.timer_ui.Tick += new System.EventHandler(this.timer_ui_Tick);
            // 
            // TEMPer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 342);
            this.Controls.Add(this.lbTemp);
            this.Controls.Add(this.lblTemperature);
            this.Controls.Add(this.lbHum);
            this.Controls.Add(this.lblHumidity);
            this.Controls.Add(this.lbDew);
            this.Controls.Add(this.lblDew);
            this.Controls.Add(this.lbMax);
            this.Controls.Add(this.lblMax);
            this.Controls.Add(this.lbMin);
            this.Controls.Add(this.lblMin);
            this.Controls.Add(this.lbAvg);
            this.Controls.Add(this.lblAvg);
            this.Controls.Add(this.btnSetting);
            this.Controls.Add(this.btnEmail);
            this.Controls.Add(this.richTextBox_log);
            this.MaximizeBox = false;
            this.Name = "TEMPer";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.TEMPer_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbTemp;
        private System.Windows.Forms.Label lblTemperature;
        private System.Windows.Forms.Label lbHum;
        private System.Windows.Forms.Label lblHumidity;
        private System.Windows.Forms.Label lbDew;
        private System.Windows.Forms.Label lblDew;
        private System.Windows.Forms.Label lbMax;
        private System.Windows.Forms.Label lblMax;
        private System.Windows.Forms.Label lbMin;
        private System.Windows.Forms.Label lblMin;
        private System.Windows.Forms.Label lbAvg;
        private System.Windows.Forms.Label lblAvg;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.Button btnEmail;
        public System.Windows.Forms.RichTextBox richTextBox_log;
        private System.Windows.Forms.Timer timer_read;
        private System.Windows.Forms.Timer timer_ui;
    }
}
