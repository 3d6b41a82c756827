/*
 * Tests for the album data layer run against a real album file in a fresh temporary folder. Each
 * test instance makes its own folder and album in the constructor, and Dispose closes the album
 * and deletes the folder. The tests cover the album's encryption and password, the category tree,
 * photo import, rename, move and delete, and export to single files or to a folder tree. Image
 * writes small one-colour PNG files to import, and Titles turns a result table into a list of
 * titles that can be compared.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using Lorririx.PhotoBox;
using Xunit;

namespace PhotoBox.Tests
{
    public class AlbumTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own unique folder.
        /// </summary>
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        string albumFile;
        AlbumDAL dal = new AlbumDAL();

        public AlbumTests()
        {
            // Closes any album a previous test left open before a new one is created.
            dal.CloseAlbum();
            albumFile = Path.Combine(dir, "test.pho");
            dal.CreateAlbum(albumFile);
        }

        public void Dispose()
        {
            dal.CloseAlbum();
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Writes a 40 by 30 PNG in one colour and returns its path; the width of 40 is what the
        /// import and export checks look for later.
        /// </summary>
        string Image(string name, Color color)
        {
            string file = Path.Combine(dir, name);
            using (Bitmap bmp = new Bitmap(40, 30))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    g.Clear(color);
                bmp.Save(file, ImageFormat.Png);
            }
            return file;
        }

        List<string> Titles(DataTable dt)
        {
            List<string> titles = new List<string>();
            foreach (DataRow dr in dt.Rows)
                titles.Add(dr["Title"].ToString());
            return titles;
        }

        [Fact]
        public void AlbumIsEncryptedAndOpensOnlyWithItsPassword()
        {
            dal.AddCategory("Trips", 0);
            // A plain SQLite file starts with the header text "SQLite format 3", so a different
            // start shows the album is not stored as plain SQLite.
            Assert.NotEqual("SQLite format 3", Encoding.ASCII.GetString(File.ReadAllBytes(albumFile), 0, 15));

            Assert.True(dal.SetPassWord("secret"));
            Assert.Equal(1, dal.getCategory().Rows.Count);
            Assert.Equal(1, dal.getCategory().Rows.Count);

            dal.CloseAlbum();
            // With the album closed and no password set, opening the file by path is expected to
            // fail on the first query.
            SysVar.AlbumFile = albumFile;
            Assert.ThrowsAny<Exception>(() => dal.getCategory());
            // Closes the helper after the failed open, so the next query opens the file again,
            // this time with the password.
            SQLiteHelper.Close();
            SysVar.PassWord = "secret";
            Assert.Equal("Trips", dal.getCategory().Rows[0]["Discript"]);
        }

        [Fact]
        public void CategoriesAddRenameAndDeleteWithPhotos()
        {
            int trips = dal.AddCategory("Trips", 0);
            int beach = dal.AddCategory("Beach", trips);
            // Adding a name that already exists under the same parent returns the existing id and
            // adds no new row.
            Assert.Equal(trips, dal.AddCategory("Trips", 0));
            dal.RenameCategory(beach.ToString(), "Sea");
            Assert.Equal("Sea", dal.getChildCategories(trips.ToString()).Rows[0]["Discript"]);
            // Beach now sits under Trips, so the root "0" still has only Trips as a child.
            Assert.Equal(1, dal.getChildCategories("0").Rows.Count);

            dal.ImportPhoto(beach, new string[] { Image("Red.png", Color.Red) });
            // Deleting a category is expected to remove its photos as well, so the photo list ends
            // up empty.
            dal.DelCategory(beach);
            Assert.Equal(0, dal.getChildCategories(trips.ToString()).Rows.Count);
            Assert.Equal(0, dal.getPhotoList().Rows.Count);
        }

        [Fact]
        public void PhotosImportListRenameMoveAndDelete()
        {
            int trips = dal.AddCategory("Trips", 0);
            int family = dal.AddCategory("Family", 0);
            dal.ImportPhoto(trips, new string[] { Image("Red.png", Color.Red), Image("Blue.png", Color.Blue) });
            DataTable photos = dal.getCategoryPhotos(trips.ToString());
            // Titles are the file names without their extension, in import order.
            Assert.Equal(new[] { "Red", "Blue" }, Titles(photos));
            string red = photos.Rows[0]["Id"].ToString(), blue = photos.Rows[1]["Id"].ToString();
            Assert.Equal(40, Lorririx.API.ImageFactory.ByteToImage(dal.getPhoto(red)).Width);

            dal.RenamePhoto(red, "Sunset");
            dal.MovePhoto(family, blue);
            Assert.Equal(new[] { "Sunset" }, Titles(dal.getCategoryPhotos(trips.ToString())));
            Assert.Equal(new[] { "Blue" }, Titles(dal.getCategoryPhotos(family.ToString())));
            // Row 1 of the full list is Blue, the second photo imported, and it now belongs to
            // Family.
            Assert.Equal(family.ToString(), dal.getPhotoList().Rows[1]["Category"].ToString());

            dal.DelPhoto(new List<string> { red, blue });
            Assert.Equal(0, dal.getPhotoList().Rows.Count);
        }

        [Fact]
        public void ExportPhotoAndCategoryTree()
        {
            int trips = dal.AddCategory("Trips", 0);
            int beach = dal.AddCategory("Beach", trips);
            dal.ImportPhoto(trips, new string[] { Image("Red.png", Color.Red) });
            dal.ImportPhoto(beach, new string[] { Image("Green.png", Color.Green) });

            string photo = Path.Combine(dir, "photo.jpg"), red = dal.getPhotoList().Rows[0]["Id"].ToString();
            Assert.True(dal.ExportPhotos(red, photo));
            Assert.Equal(40, new Bitmap(photo).Width);
            // The folder "none" does not exist, so the export is expected to return false and not
            // create it.
            Assert.False(dal.ExportPhotos(red, Path.Combine(dir, "none", "photo.jpg")));

            string exp = Directory.CreateDirectory(Path.Combine(dir, "exp")).FullName;
            // Exporting a category writes a folder for each category, named after it, and saves
            // each photo as a .jpg named by its title, e.g. exp/Trips/Beach/Green.jpg.
            Assert.True(dal.ExportCategoryPhotos(trips.ToString(), "Trips", exp));
            Assert.True(File.Exists(Path.Combine(exp, "Trips", "Red.jpg")));
            Assert.True(File.Exists(Path.Combine(exp, "Trips", "Beach", "Green.jpg")));

            // A plain file called "Beach" takes the folder's name, so exporting Beach into dir
            // cannot create its folder and returns false.
            File.WriteAllText(Path.Combine(dir, "Beach"), "");
            Assert.False(dal.ExportCategoryPhotos(beach.ToString(), "Beach", dir));
        }
    }
}
