/*
 * Image.FromStream can keep reading from its stream, so the MemoryStream is never disposed and
 * lives as long as the returned image.
 */
using System.Drawing;
using System.IO;

namespace Lorririx.API
{
    /// <summary>
    /// 图片转换
    /// </summary>
    public class ImageFactory
    {
        /// <summary>
        /// 字节数组转换为图片(流须在图片使用期间保持打开)
        /// </summary>
        public static Image ByteToImage(byte[] data)
        {
            return Image.FromStream(new MemoryStream(data));
        }
    }
}
