using System;
using System.IO;

using ICSharpCode.SharpZipLib.Zip;


namespace ZipTool
{
    class ZipFunction
    {
        public static void Zip(string SrcFile, string DstFile, int BufferSize)
        {
            // The using blocks close the zip stream first, so its central directory is written
            // before the underlying file is released.
            using (FileStream fileStreamIn = new FileStream(SrcFile, FileMode.Open, FileAccess.Read))
            using (FileStream fileStreamOut = new FileStream(DstFile, FileMode.Create, FileAccess.Write))
            using (ZipOutputStream zipOutStream = new ZipOutputStream(fileStreamOut))
            {
                // Each Read and Write moves at most BufferSize bytes, so BufferSize must be at least
                // 1; zero would end the loop after the first empty read and store an empty entry.
                byte[] buffer = new byte[BufferSize];
                ZipEntry entry = new ZipEntry(Path.GetFileName(SrcFile));

                zipOutStream.SetLevel(9);//9為ZIP最高壓縮，可由0~9設定
                zipOutStream.PutNextEntry(entry);

                int sizeRead = 0;
                do
                {
                    // The final pass reads 0 bytes and writes 0, which is harmless, and that zero is
                    // what ends the loop.
                    sizeRead = fileStreamIn.Read(buffer, 0, buffer.Length);
                    zipOutStream.Write(buffer, 0, sizeRead);
                }
                while (sizeRead > 0);
            }
        }

        /// <summary>
        /// Extracts the first entry into DstFile; false when nothing, or only part of it, was
        /// extracted.
        /// </summary>
        public static bool UnZip(string SrcFile, string DstFile, int BufferSize)
        {
            try
            {
                FileStream fileStreamIn = new FileStream(SrcFile, FileMode.Open, FileAccess.Read);
                ZipInputStream zipInStream = new ZipInputStream(fileStreamIn);
                // Only the first entry is extracted; a null entry (empty archive) throws here and
                // the catch below returns false.
                ZipEntry entry = zipInStream.GetNextEntry();

                // The trailing separator keeps a sibling folder such as "out2" from passing the
                // prefix test for "out".
                string basePath = Path.GetFullPath(DstFile + @"\");
                string outPath = Path.GetFullPath(DstFile + @"\" + entry.Name);
                // An entry whose name climbs out of the destination folder, through ".." or a
                // rooted path, is not extracted at all.
                if (!outPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                {
                    zipInStream.Close();
                    fileStreamIn.Close();
                    return false;
                }

                FileStream fileStreamOut = new FileStream(outPath, FileMode.Create, FileAccess.Write);
                int size;
                byte[] buffer = new byte[BufferSize];

                do
                {
                    size = zipInStream.Read(buffer, 0, buffer.Length);
                    fileStreamOut.Write(buffer, 0, size);
                }
                while (size > 0);

                zipInStream.Close();
                fileStreamOut.Close();
                fileStreamIn.Close();
                return true;
            }
            catch (Exception) 
            { 
                return false;
            }
        }
    }
}
