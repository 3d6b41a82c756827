/*
 * Wraps one static SQLite connection shared by the whole process. Every helper calls Open first,
 * which builds the connection from SysVar.AlbumFile and SysVar.PassWord on first use and
 * afterwards only reopens it, so changes to those values take effect only after Close drops it.
 * Query helpers fill DataSets and close the connection but keep the object, whereas Close disposes
 * it. Write helpers run single statements, a batch in one transaction, or a bulk photo import in
 * one transaction.
 */
using System; 
using System.Data.SQLite;
using System.Data;
using System.IO;
using System.Drawing ;
using System.Drawing.Imaging;

namespace Lorririx.PhotoBox
{
    public class SQLiteHelper
    {
        /// <summary>
        /// Null until the first Open and after Close or a failed Open; while set, its connection
        /// string stays as first built.
        /// </summary>
        private static SQLiteConnection conn;

        public static bool Open()
        {
            try
            {
                if (conn == null)
                {
                    conn = new SQLiteConnection();
                    SQLiteConnectionStringBuilder builder = new SQLiteConnectionStringBuilder();
                    builder.DataSource = SysVar.AlbumFile;
                    builder.Password = SysVar.PassWord;
                    conn.ConnectionString = builder.ToString();
                   conn.Open();
                }
                else
                {
                    if (conn.State == System.Data.ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                }
                return true;
            }
            catch (Exception)
            {
                // Dropping the failed connection lets the next Open rebuild it from the current
                // SysVar values, for example after the password is corrected.
                conn.Dispose();
                conn = null;
                return false;
            }
        }

        public static void Close()
        {
            if (conn != null)
            {
                conn.Close();
                conn.Dispose();
                conn = null;
            }
        }

        /// <summary>
        /// ChangePassword re-keys the open file; storing the new password before Close matters
        /// because the next Open builds a fresh connection string from SysVar.PassWord. Exceptions
        /// reach the caller.
        /// </summary>
        public static void setPassWord(string passWord)
        {
            Open();
            conn.ChangePassword(passWord);
            SysVar.PassWord = passWord;
            Close();
        }

        public static int ExecCommand(string commtext)
        {
            // Returns 0 without running the text when the file cannot be opened, the same value as
            // zero affected rows.
            if (!Open())
                return 0;
            int i;
            using (SQLiteCommand cmd = new SQLiteCommand(commtext, conn))
            {
                cmd.CommandType = CommandType.Text;
                i = cmd.ExecuteNonQuery();
            }
            return i;
        }

        /// <summary>
        /// Runs all statements in one transaction and returns OK, or the first exception's message
        /// after rolling back every earlier statement of the batch.
        /// </summary>
        public static string ExecCommand(string[] commtexts)
        {
            if (!Open())
                return "";

            SQLiteTransaction sqlTran = null;
            string strResult ;
            try
            {
               sqlTran = conn.BeginTransaction();
               for (int i = 0; i < commtexts.Length; i++)
               {
                   SQLiteCommand cmd = new SQLiteCommand(commtexts[i], conn);
                   cmd.CommandType = CommandType.Text;
                   cmd.Transaction = sqlTran;
                   cmd.ExecuteNonQuery();
                   cmd.Dispose();
               }
               sqlTran.Commit();
               strResult = "OK";
            }
            catch( Exception e)
            {
                   strResult = e.Message ;
                   if (sqlTran != null)
                       sqlTran.Rollback();
            }
            return strResult;
        }

        public static int ExecCommand(string commtext, SQLiteParameter[] prams)
        {
            Open();
            int i;
            using (SQLiteCommand cmd = new SQLiteCommand(commtext, conn))
            {
                cmd.CommandType = CommandType.Text;
                if (prams != null)
                {
                    foreach (SQLiteParameter parameter in prams)
                        cmd.Parameters.Add(parameter);
                }
                i = cmd.ExecuteNonQuery();
            }
            return i;
        }

        /// <summary>
        /// Converts the first column of the first row to int, with null or blank meaning 0; DBNull
        /// prints as empty, so max(id) on an empty table gives 0, and " 42 " gives 42.
        /// </summary>
        public static int ExecScalar(string CommText)
        {
            Open();
            SQLiteCommand cmd = new SQLiteCommand(CommText, conn);
            cmd.CommandType = CommandType.Text;
            object obj = cmd.ExecuteScalar();

            if ((obj == null) || (obj.ToString().Trim() == ""))

                return 0;

            return int.Parse(obj.ToString().Trim());

        }

        public static int ExecScalar(string CommText, SQLiteParameter[] prams)
        {
            Open();
            SQLiteCommand cmd = new SQLiteCommand(CommText, conn);
            cmd.CommandType = CommandType.Text;
            if (prams.Length > 0)
            {
                foreach (SQLiteParameter parameter in prams)
                    cmd.Parameters.Add(parameter);
            }

            object obj = cmd.ExecuteScalar();

            if ((obj == null) || (obj.ToString().Trim() == ""))

                return 0;

            return int.Parse(obj.ToString().Trim());

        }

        /// <summary>
        /// Returns null when there is no row and DBNull when the value is NULL.
        /// </summary>
        public static object ExecuteScalar(string CommText)
        {
            Open();
            SQLiteCommand cmd = new SQLiteCommand(CommText, conn);
            cmd.CommandType = CommandType.Text;

            return cmd.ExecuteScalar();
        }

        public static object ExecuteScalar(string CommText, SQLiteParameter[] prams)
        {
            Open();
            SQLiteCommand cmd = new SQLiteCommand(CommText, conn);
            cmd.CommandType = CommandType.Text;
            if (prams.Length > 0)
            {
                foreach (SQLiteParameter parameter in prams)
                    cmd.Parameters.Add(parameter);
            }

            return cmd.ExecuteScalar();
        }

        public static void ExecReader(string commtext, out SQLiteDataReader dr)
        {
            Open();
            SQLiteCommand cmd = new SQLiteCommand(commtext, conn);
            cmd.CommandType = CommandType.Text;
            // CloseConnection makes closing the reader close the shared conn as well; the next
            // Open reopens it because the object is kept.
            dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            cmd.Dispose();
        }

        public static DataSet ExecuteQuery(string CmdText, string TableName)
        {
            Open();
            DataSet ds = new DataSet();
            SQLiteDataAdapter sda = new SQLiteDataAdapter(CmdText, conn);
            sda.Fill(ds, TableName);
            // Closes but keeps conn, so the file is not held between queries and the next Open
            // reopens with the same connection string.
            conn.Close();
            return ds;
        }

        public static DataSet ExecuteQuery(string CmdText, string TableName, SQLiteParameter[] prams)
        {
            Open();
            DataSet ds = new DataSet();
            SQLiteDataAdapter sda = new SQLiteDataAdapter(CmdText, conn);
            if (prams != null)
            {
                foreach (SQLiteParameter parameter in prams)
                    sda.SelectCommand.Parameters.Add(parameter);
            }
            sda.Fill(ds, TableName);
            conn.Close();
            return ds;
        }

        /// <summary>
        /// Leaves the connection open; TableNames needs at least as many entries as sqlCmds,
        /// matched by position.
        /// </summary>
        public static DataSet ExecuteQuery(string[] sqlCmds, string[] TableNames)
        {
            Open();
            DataSet ds = new DataSet();
            for (int i = 0; i < sqlCmds.Length; i++)
            {
                SQLiteDataAdapter sda = new SQLiteDataAdapter(sqlCmds[i], conn);
                sda.Fill(ds, TableNames[i]);
            }
            return ds;
        }

        public static int ImportInto(int categoryId,string[] fileNames)
        {
            int count = 0;
            // categoryId goes into the text as an integer, while title, date and image are bound
            // per file through the three reused parameter objects.
            string sqlText = @"insert into [photos](Title,Date,category,Photo) values(@Title,@Date," + categoryId.ToString() + ",@Photos)";
            SQLiteParameter[] parameters = new SQLiteParameter[]
            {
                new SQLiteParameter("@Title"),
                new SQLiteParameter("@Date"),
                new SQLiteParameter("@Photos")
            };
            Open();
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        cmd.CommandText = sqlText;
                        foreach (string fileName in fileNames)
                        {
                            FileInfo fi = new FileInfo(fileName);
                            // Title is the file name without extension; Date is the file's UTC
                            // creation time.
                            parameters[0].Value = Path.GetFileNameWithoutExtension(fi.Name);
                            parameters[1].Value = fi.CreationTimeUtc;
                            Image img = Image.FromFile(fileName);
                            MemoryStream ms = new MemoryStream();                           
                            // Re-encoding to JPEG gives every stored blob one format, whatever the
                            // source file was.
                            img.Save(ms, ImageFormat.Jpeg);
                            img.Dispose();
                            ms.Flush();
                            // Rewind so Read copies the whole image from the start.
                            ms.Seek (0,SeekOrigin.Begin);
                            byte[] photo = new byte[ms.Length];
                            ms.Read(photo, 0, photo.Length);
                            parameters[2].Value = photo;
                            cmd.Parameters.Add(parameters[0]);
                            cmd.Parameters.Add(parameters[1]);
                            cmd.Parameters.Add(parameters[2]);
                            cmd.ExecuteNonQuery();
                            count++;
                        }
                        trans.Commit();
                    }
                    catch
                    {
                        // One bad file, such as one Image.FromFile cannot read, undoes every row
                        // of this import and the method reports 0.
                        trans.Rollback();
                        count = 0;
                    }
                }
            }
            // Disposes the connection, so the next helper call opens a new one.
            Close();
            return count;
        }
    }
}
