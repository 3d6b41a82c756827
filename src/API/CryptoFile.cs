/*
 * Encrypts and decrypts files with one Rijndael instance and a key and IV held in fields, so every
 * method uses whatever SetKey and SetIV last stored. Read and ReadXml decrypt a file as it streams
 * into an XmlDocument or a DataSet. Write and WriteXml build UTF-8 XML in memory and then encrypt
 * that buffer into the target file. Encrypto and Decrypto transform a file in place through a
 * temporary file, and output can only be read back with the same key and IV.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Security.Cryptography;
using System.Data;

namespace Lorririx.API
{
    public class CryptoFile
    {
        byte[] key;
        byte[] iv;
        SymmetricAlgorithm symm;

        public CryptoFile()
        {
            symm = new RijndaelManaged();
            // 32 bytes, so the default is a 256-bit key; SetKey swaps in a 16-byte one when given
            // a 16-character single-byte string.
            key = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            iv = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        }

        public XmlDocument Read(string file)
        {
            FileStream fs = File.Open(file, FileMode.Open, FileAccess.Read);
            XmlDocument xdoc = new XmlDocument();
            // No resolver, so loading does not fetch external DTDs or entities named in the
            // decrypted XML.
            xdoc.XmlResolver = null;
            ICryptoTransform dec = symm.CreateDecryptor(key, iv);
            // Read mode decrypts as the StreamReader pulls bytes, so no plaintext copy of the file
            // is made on disk.
            CryptoStream cs = new CryptoStream(fs, dec, CryptoStreamMode.Read);
            StreamReader reader = new StreamReader(cs, Encoding.UTF8);
            try
            {
                xdoc.Load(reader);
            }
            catch 
            {
                // Any failure, whether a wrong key or IV, bad padding or malformed XML, reaches
                // the caller only as this corrupt-file message.
                throw new Exception ("文件损坏！");
            }
            finally
            {
                fs.Close();
                reader.Close();
            }
            return xdoc;
        }

        public DataSet ReadXml(string file)
        {
            FileStream fs = File.Open(file, FileMode.Open, FileAccess.Read);
            DataSet ds = new DataSet();
            ICryptoTransform dec = symm.CreateDecryptor(key, iv);
            CryptoStream cs = new CryptoStream(fs, dec, CryptoStreamMode.Read);
            StreamReader reader = new StreamReader(cs, Encoding.UTF8);
            try
            {
                // Auto uses the schema that WriteXml embeds, so tables and column types come back
                // as written; without a schema it infers them.
                ds.ReadXml(reader, XmlReadMode.Auto);
            }
            catch
            {
                throw new Exception("文件损坏！");
            }
            finally
            {
                fs.Close();
                reader.Close();
            }
            return ds;
        }
      
        public void Write(ref XmlDocument Xdoc, string fileName)
        {
            FileStream fs = File.Open(fileName, FileMode.Create, FileAccess.Write);
            MemoryStream m = new MemoryStream();
            XmlTextWriter XWriter = new XmlTextWriter(m, Encoding.UTF8);
            XWriter.Formatting = Formatting.Indented;
            try
            {
                Xdoc.Save(XWriter);

                m.Seek(0, SeekOrigin.Begin);
                ICryptoTransform enc = symm.CreateEncryptor(key, iv);
                CryptoStream cs = new CryptoStream(fs, enc, CryptoStreamMode.Write);
                BinaryReader br = new BinaryReader(m);
                cs.Write(br.ReadBytes((int)m.Length), 0, (int)m.Length);
                // Pads and writes the last block; without it the file ends short and decrypting it
                // fails.
                cs.FlushFinalBlock();
                cs.Close();
            }
            catch 
            {
                throw new Exception("写入失败！");
            }
            finally
            {
                m.Close();
                fs.Close();
            }

        }

        public void WriteXml(DataSet ds, string fileName)
        {
            FileStream fs = File.Open(fileName, FileMode.Create, FileAccess.Write);
            MemoryStream m = new MemoryStream();
            XmlTextWriter XWriter = new XmlTextWriter(m, Encoding.UTF8);
            XWriter.Formatting = Formatting.Indented;
            try
            {
                // WriteSchema embeds the schema, which ReadXml relies on to restore the same
                // tables and types.
                ds.WriteXml(XWriter, XmlWriteMode.WriteSchema);

                m.Seek(0, SeekOrigin.Begin);
                ICryptoTransform enc = symm.CreateEncryptor(key, iv);
                CryptoStream cs = new CryptoStream(fs, enc, CryptoStreamMode.Write);
                BinaryReader br = new BinaryReader(m);
                cs.Write(br.ReadBytes((int)m.Length), 0, (int)m.Length);
                cs.FlushFinalBlock();
                cs.Close();
            }
            catch
            {
                throw new Exception("写入失败！");
            }
            finally
            {
                m.Close();
                fs.Close();
            }

        }

        public void Encrypto(string file)
        {
            // GetTempFileName already creates an empty file, which is why the next open uses
            // FileMode.Open.
            string tmpFile = Path.GetTempFileName();
            FileStream fsIn = File.Open(file, FileMode.Open, FileAccess.Read);
            FileStream fsOut = File.Open(tmpFile, FileMode.Open, FileAccess.Write);

            ICryptoTransform enc = symm.CreateEncryptor(key, iv);
            CryptoStream cs = new CryptoStream(fsOut, enc, CryptoStreamMode.Write);
            BinaryReader br = new BinaryReader(fsIn);
            cs.Write(br.ReadBytes((int)fsIn.Length), 0, (int)fsIn.Length);
            cs.FlushFinalBlock();
            cs.Close();
            fsIn.Close();
            fsOut.Close();
            // Delete then move replaces the original with the encrypted bytes; between the two
            // calls the only copy is the temporary file.
            File.Delete(file);
            File.Move(tmpFile, file);
        }


        public void Decrypto(string file)
        {
            string tmpFile = Path.GetTempFileName();
            FileStream fsIn = File.Open(file, FileMode.Open, FileAccess.Read);
            FileStream fsOut = File.Open(tmpFile, FileMode.Open, FileAccess.Write);
            ICryptoTransform dec = symm.CreateDecryptor(key, iv);
            // A decryptor in Write mode: ciphertext goes in and plaintext comes out into fsOut,
            // with padding removed at FlushFinalBlock.
            CryptoStream cs = new CryptoStream(fsOut, dec, CryptoStreamMode.Write);
            BinaryReader br = new BinaryReader(fsIn);
            cs.Write(br.ReadBytes((int)fsIn.Length), 0, (int)fsIn.Length);
            cs.FlushFinalBlock();
            cs.Close();
            fsIn.Close();
            fsOut.Close();
            File.Delete(file);
            File.Move(tmpFile, file);
        }

        /// <summary>
        /// Accepts only a 16-character string and takes its bytes in the system default code page,
        /// e.g. sixteen ASCII letters give the 16 bytes one block needs; any other length or an
        /// encoding error leaves iv null for later calls.
        /// </summary>
        public void SetIV(string s)
        {
            if (s.Length != 16)
            {
                iv = null;
            }
            else
            {
                try
                {
                    iv = Encoding.Default.GetBytes(s);
                }
                catch (Exception)
                {
                    iv = null;
                }
            }
        }

        /// <summary>
        /// Same rule as SetIV: a 16-character string gives a 16-byte, 128-bit key in place of the
        /// 32-byte default, and anything else leaves key null.
        /// </summary>
        public void SetKey(string s)
        {
            if (s.Length != 16)
            {
                key = null;
            }
            else
            {
                try
                {
                    key = Encoding.Default.GetBytes(s);
                }
                catch (Exception)
                {
                    key = null;
                }
            }
        }
    }



}
