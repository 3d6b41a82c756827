/*
 * Registration dialog: shows SoftDog.MacCode read-only and, on 注册, checks the entered product ID
 * and registration code.
 */
using System;
using System.Windows.Forms;

namespace Lorririx.API.RegistryCenter
{
	/// <summary>
	/// 软件注册对话框
	/// </summary>
	public partial class DlgRegistry : Form
	{
		public DlgRegistry()
		{
			InitializeComponent();
			txtMacCode.Text = SoftDog.MacCode;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Licence.lic beside the executable is passed with the trimmed inputs; only success
			// closes the dialog with OK, otherwise it stays open.
			if (SoftDog.CheckRegistCode(Application.StartupPath + "\\Licence.lic", txtProdId.Text.Trim(), txtMacCode.Text, txtRegCode.Text.Trim()))
			{
				DialogResult = DialogResult.OK;
				Close();
			}
			else
			{
				MessageBox.Show(this, "注册码不正确，请重新输入！", "注册", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
	}
}
