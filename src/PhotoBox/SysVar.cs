namespace Lorririx.PhotoBox
{
    public class SysVar
    {        
        static string ablumFile = "";
        static string passWord = @"<DEFAULT_ALBUM_PASSWORD>";

        public static string AblumFile
        {
            get { return SysVar.ablumFile; }
            set { SysVar.ablumFile = value; }
        }

        public static string PassWord
        {
            get { return SysVar.passWord; }
            set { SysVar.passWord = value; }
        }
    }
}
