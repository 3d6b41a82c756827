/*
 * Holds the process-wide album path and password that SQLiteHelper.Open reads when it builds a
 * connection; the path starts empty.
 */
namespace Lorririx.PhotoBox
{
    public class SysVar
    {        
        static string albumFile = "";
        static string passWord = @"<DEFAULT_ALBUM_PASSWORD>";

        public static string AlbumFile
        {
            get { return SysVar.albumFile; }
            set { SysVar.albumFile = value; }
        }

        public static string PassWord
        {
            get { return SysVar.passWord; }
            set { SysVar.passWord = value; }
        }
    }
}
