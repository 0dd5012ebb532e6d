/*
 * Decompresses a GZip byte array in memory using SharpZipLib.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;

////////////////////////////////////////////////////////////////
// 解压缩
////////////////////////////////////////////////////////////////
public class ZipHelper
{
    /// <summary>
    /// Reads 4096-byte chunks until Read returns 0, then returns all the bytes. The finally block
    /// disposes every stream even when decompression throws, and any exception still propagates.
    /// </summary>
    public static byte[] DeCompress(byte[] press)
    {
        MemoryStream ms = new MemoryStream(press);
        GZipInputStream gzi = new GZipInputStream(ms);

        MemoryStream re = new MemoryStream();
        try
        {
            Int32 count = 0;
            byte[] data = new byte[4096];
            while ((count = gzi.Read(data, 0, data.Length)) != 0)
            {
                re.Write(data, 0, count);
            }

            return re.ToArray();
        }
        finally
        {
            ms.Dispose();
            re.Dispose();
            gzi.Dispose();
        }
    }
}
