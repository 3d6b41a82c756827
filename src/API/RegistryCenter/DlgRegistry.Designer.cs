namespace Lorririx.API.RegistryCenter
{
	partial class DlgRegistry
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码

		private void InitializeComponent()
		{
			this.lblMacCode = new System.Windows.Forms.Label();
			this.lblProdId = new System.Windows.Forms.Label();
			this.lblRegCode = new System.Windows.Forms.Label();
			this.txtMacCode = new System.Windows.Forms.TextBox();
			this.txtProdId = new System.Windows.Forms.TextBox();
			this.txtRegCode = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblMacCode
			// 
			this.lblMacCode.AutoSize = true;
			this.lblMacCode.Location = new System.Drawing.Point(12, 15);
			this.lblMacCode.Name = "lblMacCode";
			this.lblMacCode.Text = "机器码：";
			// 
			// lblProdId
			// 
			this.lblProdId.AutoSize = true;
			this.lblProdId.Location = new System.Drawing.Point(12, 45);
			this.lblProdId.Name = "lblProdId";
			this.lblProdId.Text = "产品ID：";
			// 
			// lblRegCode
			// 
			this.lblRegCode.AutoSize = true;
			this.lblRegCode.Location = new System.Drawing.Point(12, 75);
			this.lblRegCode.Name = "lblRegCode";
			this.lblRegCode.Text = "注册码：";
			// 
			// txtMacCode
			// 
			this.txtMacCode.Location = new System.Drawing.Point(80, 12);
			this.txtMacCode.Name = "txtMacCode";
			this.txtMacCode.ReadOnly = true;
			this.txtMacCode.Size = new System.Drawing.Size(260, 21);
			this.txtMacCode.TabIndex = 0;
			// 
			// txtProdId
			// 
			this.txtProdId.Location = new System.Drawing.Point(80, 42);
			this.txtProdId.Name = "txtProdId";
			this.txtProdId.Size = new System.Drawing.Size(260, 21);
			this.txtProdId.TabIndex = 1;
			// 
			// txtRegCode
			// 
			this.txtRegCode.Location = new System.Drawing.Point(80, 72);
			this.txtRegCode.Name = "txtRegCode";
			this.txtRegCode.Size = new System.Drawing.Size(260, 21);
			this.txtRegCode.TabIndex = 2;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(184, 106);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "注册";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(265, 106);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "取消";
			// 
			// DlgRegistry
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(354, 141);
			this.Controls.Add(this.lblMacCode);
			this.Controls.Add(this.lblProdId);
			this.Controls.Add(this.lblRegCode);
			this.Controls.Add(this.txtMacCode);
			this.Controls.Add(this.txtProdId);
			this.Controls.Add(this.txtRegCode);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgRegistry";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "软件注册";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblMacCode;
		private System.Windows.Forms.Label lblProdId;
		private System.Windows.Forms.Label lblRegCode;
		private System.Windows.Forms.TextBox txtMacCode;
		private System.Windows.Forms.TextBox txtProdId;
		private System.Windows.Forms.TextBox txtRegCode;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
	}
}
