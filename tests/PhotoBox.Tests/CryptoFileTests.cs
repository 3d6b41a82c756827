/*
 * Round-trip tests for CryptoFile on one temporary file, which Dispose deletes. They cover a
 * DataSet written as encrypted XML, a file encrypted and then decrypted in place, and an XML
 * document written with its own key and IV.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using Lorririx.API;
using Xunit;

namespace PhotoBox.Tests
{
    public class CryptoFileTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file and returns its path.
        /// </summary>
        string file = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(file);
        }

        [Fact]
        public void DataSetWrittenEncryptedReadsBackEqual()
        {
            DataSet ds = new DataSet("Album");
            DataTable dt = ds.Tables.Add("photos");
            dt.Columns.Add("Title");
            dt.Rows.Add("Red");
            new CryptoFile().WriteXml(ds, file);
            // The title must not appear as plain text in the written file.
            Assert.DoesNotContain("Red", File.ReadAllText(file));
            Assert.Equal("Red", new CryptoFile().ReadXml(file).Tables["photos"].Rows[0]["Title"]);
        }

        [Fact]
        public void FileEncryptedThenDecryptedInPlaceIsTheSame()
        {
            // 17 bytes, and decryption must give back exactly these bytes, with the same length.
            byte[] data = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17 };
            File.WriteAllBytes(file, data);
            CryptoFile crypto = new CryptoFile();
            crypto.Encrypto(file);
            Assert.NotEqual(data, File.ReadAllBytes(file));
            crypto.Decrypto(file);
            Assert.Equal(data, File.ReadAllBytes(file));
        }

        [Fact]
        public void OwnKeyAndIVReadOnlyWithTheSameKey()
        {
            CryptoFile crypto = new CryptoFile();
            crypto.SetKey("0123456789abcdef");
            crypto.SetIV("fedcba9876543210");
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<Licence value='1'/>");
            crypto.Write(ref doc, file);
            Assert.Equal("1", crypto.Read(file).DocumentElement.Attributes["value"].Value);
            // A CryptoFile using its default key cannot read a file written with another key.
            Assert.ThrowsAny<Exception>(() => new CryptoFile().Read(file));
        }
    }
}
