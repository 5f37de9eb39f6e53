namespace TorveRex.Bizlogic.Component
{
    partial class FileShowCtl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.wbx_测评展示 = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // wbx_测评展示
            // 
            this.wbx_测评展示.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbx_测评展示.IsWebBrowserContextMenuEnabled = false;
            this.wbx_测评展示.Location = new System.Drawing.Point(0, 0);
            this.wbx_测评展示.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbx_测评展示.Name = "wbx_测评展示";
            this.wbx_测评展示.ScrollBarsEnabled = false;
            this.wbx_测评展示.Size = new System.Drawing.Size(391, 356);
            this.wbx_测评展示.TabIndex = 0;
            // 
            // FileShowCtl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.wbx_测评展示);
            this.Name = "FileShowCtl";
            this.Size = new System.Drawing.Size(391, 356);
            this.Load += new System.EventHandler(this.ControlCtl_Load);
            this.Leave += new System.EventHandler(this.ControlCtl_Leave);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.WebBrowser wbx_测评展示;
    }
}
