/*
 * Reads and changes a photo album kept in one SQLite file, where categories form a tree through
 * ParentId and each photo points at a category and keeps its image as a blob. Every call goes
 * through the static SQLiteHelper connection, which opens the file named by SysVar.AlbumFile with
 * SysVar.PassWord, so those must be set first. CreateAlbum starts a new file and CloseAlbum resets
 * both values and drops the connection. The export methods turn stored blobs back into images on
 * disk, walking child categories recursively.
 */
using System; 
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using Lorririx.API;
namespace Lorririx.PhotoBox
{
    public class AlbumDAL
    {
        public AlbumDAL()
        {
        }
        public  void CreateAlbum(string albumFile)
        {
            // Set before creating the file because SQLiteHelper opens whatever SysVar.AlbumFile
            // names; the new file is opened with the current SysVar.PassWord.
            SysVar.AlbumFile = albumFile;
            SQLiteConnection.CreateFile(SysVar.AlbumFile);
            // PHOTOS.Category holds a category Id and category.ParentId links a category to its
            // parent, forming the tree; Discript is a category's display name. Both statements run
            // as one command text.
            string strSql = @"CREATE TABLE [PHOTOS] (
                            [Id] INTEGER  NOT NULL PRIMARY KEY AUTOINCREMENT,
                            [Title] varchar(60)  NULL,
                            [Date] varchar(10)  NULL,
                            [Category] int  NULL,
                            [Discript] varchar(200),
                            [Photo] BLOB  NULL
                            );

                            CREATE TABLE [category] (
                            [Id] INTEGER  NOT NULL PRIMARY KEY AUTOINCREMENT,
                            [ParentId] INTEGER NULL,
                            [Discript] varchar(60)  NOT NULL
                            )";
            SQLiteHelper.ExecCommand(strSql);
        }

        /// <summary>
        /// Changes the open file's password and, through SQLiteHelper, SysVar.PassWord as well, so
        /// later opens use it; any exception yields false.
        /// </summary>
        public bool SetPassWord(string passWord)
        {
            try
            {
                SQLiteHelper.setPassWord(passWord);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public DataTable getPhotoList()
        {
            // Leaves out the Photo blob so the list stays small; images are fetched one at a time
            // by getPhoto.
            string cmdText = "select Id,Title,Date,Category from photos order by Id";
           return  SQLiteHelper.ExecuteQuery(cmdText, "photos").Tables[0];
        }

        public DataTable getCategory()
        {
            string cmdText = "select * from category order by Id";
            return  SQLiteHelper.ExecuteQuery(cmdText, "category").Tables[0];
        }

        /// <summary>
        /// Direct children only; deeper levels need further calls, as ExportCategoryPhotos makes
        /// for each child.
        /// </summary>
        public DataTable getChildCategories(string categoryId )
        {
            string cmdText = "select * from category where ParentId = @ParentId";
            SQLiteParameter[] prams = new SQLiteParameter[] { new SQLiteParameter("@ParentId", categoryId) };
            return  SQLiteHelper.ExecuteQuery(cmdText,"category", prams).Tables[0];
        }

        public byte[] getPhoto(string Id)
        {
            string cmdText = "select Photo from  photos where Id = @Id";
            SQLiteParameter[] prams = new SQLiteParameter[] { new SQLiteParameter("@Id", Id) };
            object obj = SQLiteHelper.ExecuteScalar(cmdText, prams);
            if (obj != null)
                return (byte[])obj;
            else
                return null;
        }

        public DataTable getCategoryPhotos(string CateId)
        {
            string cmdText = "select Id,Title,Photo from  photos where Category = @Category order by Id";
            SQLiteParameter[] prams = new SQLiteParameter[] { new SQLiteParameter("@Category", CateId) };
            return  SQLiteHelper.ExecuteQuery(cmdText,"photos", prams).Tables[0];
        }

        public  void ImportPhoto(int categoryId,string [] fileNames)
        {
           SQLiteHelper.ImportInto(categoryId, fileNames);
        }

        /// <summary>
        /// Returns the Id of a category with the same name under the same parent instead of adding
        /// a duplicate; otherwise inserts it and reads back max(id), the new row's Id, since
        /// AUTOINCREMENT never hands out a lower one.
        /// </summary>
        public  int AddCategory(string categoryName,int parentId)
        {
            int Id = IsCategoryExist(categoryName, parentId);
            if (Id == -1)
            {
                string cmdText = "insert into category(ParentId,Discript) values(@ParentId,@Discript);select max(id) from category;";
                SQLiteParameter[] prams = new SQLiteParameter[]
                {
                    new SQLiteParameter("@ParentId", parentId),
                    new SQLiteParameter("@Discript", categoryName)
                };
                return SQLiteHelper.ExecScalar(cmdText, prams);
            }
            else
            {
                return Id;
            }
        }

        /// <summary>
        /// Returns -1 when no row matches; the name match uses SQLite's default binary collation,
        /// so it is case-sensitive.
        /// </summary>
        private int IsCategoryExist(string categoryName, int parentId)
        {
            string cmdText = "select Id from category where parentId = @ParentId and Discript = @Discript";
            SQLiteParameter[] prams = new SQLiteParameter[]
            {
                new SQLiteParameter("@ParentId", parentId),
                new SQLiteParameter("@Discript", categoryName)
            };
           object obj =  SQLiteHelper.ExecuteScalar(cmdText, prams);
           if (obj != null)
               return int.Parse(obj.ToString());
           else
               return -1;
        }

        public void DelPhoto(List<string> lstId)
        {
            string ID = "";
            SQLiteParameter[] prams = new SQLiteParameter[lstId.Count];
            for(int i=0;i<lstId.Count;i++)
            {
                ID += "@Id" + i + ",";
                prams[i] = new SQLiteParameter("@Id" + i, lstId[i]);
            }
            SQLiteHelper.ExecCommand ("delete from photos where Id in ("+ ID.TrimEnd(',') +")", prams);
        }

        public void RenamePhoto(string photoId,string newTitle)
        {
            string cmdText = "update Photos set Title = @Title where ID = @Id";
            SQLiteParameter[] prams = new SQLiteParameter[]
            {
                new SQLiteParameter("@Title", newTitle),
                new SQLiteParameter("@Id", photoId)
            };
            SQLiteHelper.ExecCommand(cmdText, prams);
        }

        public void MovePhoto(int newCategoryId,string photoId)
        {
            string cmdText = "update Photos set Category = @Category where ID = @Id";
            SQLiteParameter[] prams = new SQLiteParameter[]
            {
                new SQLiteParameter("@Category", newCategoryId),
                new SQLiteParameter("@Id", photoId)
            };
            SQLiteHelper.ExecCommand(cmdText, prams);
        }

        /// <summary>
        /// Any exception, from a missing row to an unwritable path, makes it return false instead
        /// of throwing.
        /// </summary>
        public bool ExportPhotos(string photoId,string fileName)
        {
            try
            {
                byte[] src = getPhoto(photoId);
                System.Drawing.Image img = ImageFactory.ByteToImage(src);
                img.Save(fileName);
                img.Dispose();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes each photo of the category into folderName\categoryName and recurses into each
        /// child with that folder as its parent, so folders mirror the tree. Titles are compared
        /// case-insensitively and a repeat gets its Id appended: a second Beach with Id 12 is saved
        /// as Beach(12).jpg. The first failure returns false and leaves files already written.
        /// </summary>
        public bool ExportCategoryPhotos(string  categoryId,string categoryName, string folderName)
        {
            try
            {
                Directory.CreateDirectory(Path.Combine(folderName, categoryName));
                DataTable dt = getCategoryPhotos(categoryId);
                HashSet<string> titles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (DataRow dr in dt.Rows)
                {
                    System.Drawing.Image img = ImageFactory.ByteToImage ((byte[])dr["Photo"]);
                    string title = dr["Title"].ToString();
                    if (!titles.Add(title))
                        title += "(" + dr["Id"] + ")";
                    string fileName = Path.Combine(folderName, categoryName, title + ".jpg");
                    img.Save(fileName);
                    img.Dispose();
                }
                DataTable dt1 = getChildCategories(categoryId);
                foreach (DataRow dr in dt1.Rows)
                {
                    if (!ExportCategoryPhotos(dr["id"].ToString(), dr["Discript"].ToString(), Path.Combine(folderName, categoryName)))
                        return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Removes the category row and the photos whose Category equals it; child categories and
        /// their photos are not touched. The integer is formatted straight into the text.
        /// </summary>
        public void DelCategory(int categoryId)
        {
            string cmdText = string.Format("delete from category where Id = {0};delete from photos where category={1};", categoryId, categoryId);
            SQLiteHelper.ExecCommand(cmdText);
        }

        /// <summary>
        /// Unlike the other AddCategory, inserts without a duplicate check and does not return the
        /// new Id.
        /// </summary>
        public void AddCategory(int parentId, string categoryName)
        {
            string cmdText = "insert into category(parentId,discript) values(@ParentId,@Discript)";
            SQLiteParameter[] prams = new SQLiteParameter[]
            {
                new SQLiteParameter("@ParentId", parentId),
                new SQLiteParameter("@Discript", categoryName)
            };
           SQLiteHelper.ExecCommand(cmdText, prams);
        }

        public void RenameCategory(string categoryId, string newName)
        {
            string cmdText = "update category set discript = @Discript where ID = @Id";
            SQLiteParameter[] prams = new SQLiteParameter[]
            {
                new SQLiteParameter("@Discript", newName),
                new SQLiteParameter("@Id", categoryId)
            };
            SQLiteHelper.ExecCommand(cmdText, prams);
        }

        /// <summary>
        /// Resets path and password to SysVar's starting values and disposes the shared connection,
        /// so the next album opens with a fresh connection.
        /// </summary>
        public void CloseAlbum()
        {
            SysVar.AlbumFile = "";
            SysVar.PassWord = @"<DEFAULT_ALBUM_PASSWORD>";
            SQLiteHelper.Close();
        }
    }

}
