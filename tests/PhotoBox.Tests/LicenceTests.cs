/*
 * Tests the licence check on encrypted licence files with a wrong registration code, so only the
 * trial rules decide. Dates are written relative to today, and the check is expected to rewrite
 * them in the file. The assembly attribute turns off parallel test runs for all test classes,
 * because they share static state such as SoftDog, SysVar and the open album. The last test drives
 * the registry dialog and closes each other form that it opens from a timer.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Lorririx.API;
using Lorririx.API.RegistryCenter;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PhotoBox.Tests
{
    public class LicenceTests : IDisposable
    {
        /// <summary>
        /// Unique path per test instance; it is not created until a licence is written.
        /// </summary>
        string licence = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lic");

        public void Dispose()
        {
            File.Delete(licence);
        }

        /// <summary>
        /// Today shifted by offset days, in the yyyy-MM-dd form that the dates are compared in.
        /// </summary>
        static string Day(int offset)
        {
            return DateTime.Now.AddDays(offset).ToString("yyyy-MM-dd");
        }

        // 注册码不对的许可证文件
        void WriteLicence(string expireDay, string lastRunDay)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<BrireRen><NetExam><V1.0><ProductID key='ID' value='P1'/><RegistCode key='Code' value='WRONG'/>"
                + "<ExpireDay key='Date' value='" + expireDay + "'/><LastRunDay key='Date' value='" + lastRunDay + "'/></V1.0></NetExam></BrireRen>");
            new CryptoFile().Write(ref doc, licence);
        }

        string ReadDate(string node)
        {
            // Decrypts the licence and returns the value attribute of the first element with this
            // name anywhere in the document.
            return new CryptoFile().Read(licence).SelectSingleNode("//" + node).Attributes["value"].Value;
        }

        [Fact]
        public void NoLicenceFileIsRefused()
        {
            Assert.False(SoftDog.CheckLicence(licence));
            // Even when the file is refused, the machine code is expected to be filled in.
            Assert.NotEqual("", SoftDog.MacCode);
        }

        [Fact]
        public void WrongCodeStartsTrialAndWritesItsDates()
        {
            // Empty dates with a wrong code start a trial: the expire day becomes today plus 90
            // and the last run day becomes today.
            WriteLicence("", "");
            Assert.True(SoftDog.CheckLicence(licence));
            Assert.Equal(Day(90), ReadDate("ExpireDay"));
            Assert.Equal(Day(0), ReadDate("LastRunDay"));
        }

        [Theory]
        [InlineData(30, -1, true)]  // 试用期内
        [InlineData(-1, -5, false)] // 试用期已过
        [InlineData(30, 1, false)]  // 系统时间被改回到上次运行之前
        public void TrialRunsUntilExpireDay(int expireDay, int lastRunDay, bool passes)
        {
            WriteLicence(Day(expireDay), Day(lastRunDay));
            Assert.Equal(passes, SoftDog.CheckLicence(licence));
        }

        [Fact]
        public void RegistryDialogRefusesWrongAndEmptyCodes()
        {
            string appLicence = Application.StartupPath + "\\Licence.lic";
            // Runs the check first so that SoftDog.MacCode is set before the dialog shows it.
            SoftDog.CheckLicence(appLicence);
            using (DlgRegistry dlg = new DlgRegistry())
            using (Timer closer = new Timer())
            {
                int messages = 0;
                closer.Interval = 200;
                // The timer ticks on the UI message loop while a refusal message is open, closes
                // the first form that is not the dialog, and counts it.
                closer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms)
                        if (form != dlg)
                        {
                            form.Close();
                            messages++;
                            return;
                        }
                };
                closer.Start();
                dlg.Show();
                Assert.Equal(SoftDog.MacCode, dlg.Controls["txtMacCode"].Text);
                Button ok = (Button)dlg.Controls["btnOK"];
                dlg.Controls["txtProdId"].Text = "P1";
                dlg.Controls["txtRegCode"].Text = "WRONG";
                ok.PerformClick();
                dlg.Controls["txtProdId"].Text = "";
                dlg.Controls["txtRegCode"].Text = "";
                ok.PerformClick();
                // Each of the two refused clicks opened exactly one other form.
                Assert.Equal(2, messages);
                Assert.True(dlg.Visible);
                Assert.NotEqual(DialogResult.OK, dlg.DialogResult);
            }
            // No licence file is written for refused codes.
            Assert.False(File.Exists(appLicence));
        }
    }
}
