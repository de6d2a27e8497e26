/*
 * Reads each file named on the command line into a metadata record and a bytes record that share
 * one new FD_ID. Both records go through BinaryFormatter and back, and the program prints what the
 * restored copies hold.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using MP.Model;

namespace MPModelExample
{
    /// <summary>
    /// Hands a document's metadata and bytes between tiers as the records do: filled, serialized,
    /// restored, then read from the restored copies.
    /// </summary>
    static class Program
    {
        static T PassThrough<T>(T record)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, record);
                // Serialize leaves the stream at its end, and Deserialize reads from the current
                // position. Without this rewind there would be nothing left to read back.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: MPModelExample.exe FILE...");
                // With no files given, the program exits with code 1 and reads nothing.
                return 1;
            }
            foreach (string path in args)
            {
                byte[] bytes = File.ReadAllBytes(path);
                MP_FILE_FileData data = new MP_FILE_FileData();
                data.FD_ID = Guid.NewGuid().ToString();
                data.FD_FileName = Path.GetFileName(path);
                data.FD_Extension = Path.GetExtension(path);
                // The size is kept as text, so a 1024-byte file stores "1024".
                data.FD_FileSize = bytes.Length.ToString();
                data.FD_UploadDate = DateTime.Now;
                MP_FILE_Files file = new MP_FILE_Files();
                file.FD_ID = data.FD_ID;
                file.F_Data = bytes;

                MP_FILE_FileData restoredData = PassThrough(data);
                MP_FILE_Files restoredFile = PassThrough(file);
                Console.WriteLine("{0}  {1}  {2}  {3}  {4:yyyy-MM-dd HH:mm:ss}  {5} bytes",
                    restoredData.FD_ID, restoredData.FD_FileName, restoredData.FD_Extension,
                    restoredData.FD_FileSize, restoredData.FD_UploadDate, restoredFile.F_Data.Length);
            }
            return 0;
        }
    }
}
