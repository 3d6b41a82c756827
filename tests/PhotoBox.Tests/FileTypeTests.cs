/*
 * Checks that registering the album file type binds the .pho extension to a class whose open
 * command starts this program with the chosen file. Both keys are removed before and after the
 * test so that it starts from nothing and leaves nothing behind.
 */
using System.Windows.Forms;
using Lorririx.API.RegistryCenter;
using Microsoft.Win32;
using Xunit;

namespace PhotoBox.Tests
{
    public class FileTypeTests
    {
        [Fact]
        public void AlbumFileOpensWithTheProgram()
        {
            // Passing false makes the delete do nothing when the key is absent, instead of
            // throwing.
            Registry.ClassesRoot.DeleteSubKeyTree(".pho", false);
            Registry.ClassesRoot.DeleteSubKeyTree("相册文件", false);
            try
            {
                SoftDog.BindFileTypeContext();
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(".pho"))
                    Assert.Equal("相册文件", key.GetValue(""));
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"相册文件\shell\open\command"))
                    Assert.Equal("\"" + Application.ExecutablePath + "\" \"%1\"", key.GetValue(""));
            }
            finally
            {
                Registry.ClassesRoot.DeleteSubKeyTree(".pho", false);
                Registry.ClassesRoot.DeleteSubKeyTree("相册文件", false);
            }
        }
    }
}
