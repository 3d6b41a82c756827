/*
 * Starts the WinForms app: once the update check passes, it needs a valid licence file beside the
 * executable or an accepted registration dialog before showing the main form; a failed check or a
 * cancelled dialog exits without a window.
 */
using System; 
using System.Windows.Forms;
using Lorririx.API;
using Lorririx.API.RegistryCenter;
namespace Lorririx.PhotoBox
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (AutoUpdate.CheckUpdate())
            {
                if (!SoftDog.CheckLicence(Application.StartupPath + "\\Licence.lic"))
                {
                    DlgRegistry dReg = new DlgRegistry();
                    if (dReg.ShowDialog() != DialogResult.OK)
                    {
                        Application.Exit();
                        return;
                    }
                }
                Application.Run(new FrmBase());
            }
            else  
            {
                Application.Exit();
            }
        }
    }
}
