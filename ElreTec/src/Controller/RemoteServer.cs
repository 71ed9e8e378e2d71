/*
 * Fetches version text and files over HTTP from a fixed download host, and builds each address by
 * joining the folder and file names directly. LatestVersion reads a folder's latest.txt as UTF-8
 * text. GetFileInfo derives a setup file's name and folder from a version without contacting the
 * server. Download fetches the raw bytes. Failures are reported through fixed return values, not
 * exceptions.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Threading.Tasks;

namespace ElreTec.Controller
{
    public class RemoteServer
    {
        public async Task<string> LatestVersion(string folder)
        {
            // The catch block also assigns this message, so any download or decode failure returns
            // it; callers must compare against it rather than catch an exception.
            string result = "Error getting version...";
            try
            {
                using (WebClient webClient = new WebClient())
                {
                    byte[] resultByte = webClient.DownloadData("https://downloads.example/" + folder + "/latest.txt");
                    result = Encoding.UTF8.GetString(resultByte, 0, resultByte.Length);
                }
            }
            catch
            {
                result = "Error getting version...";
            }
            return result;
        }

        public async Task<FileInfo> GetFileInfo(string version)
        {
            FileInfo fInfo = new FileInfo();
            fInfo.IsFolder = false;
            // The name and the slash-terminated Path come only from the version string; no request
            // is made.
            fInfo.Name = "AlnoTor Software-" + version + "-setup.exe";
            fInfo.Path = "software/" + version + "/";
            return fInfo;
        }

        public async Task<List<FileInfo>> ListFolder(string folder)
        {
            List<FileInfo> fileInfo = new List<FileInfo>();

            return fileInfo;
        }

        public byte[] Download(string folder, string file)
        {
            byte[] result = new byte[0];
            try
            {
                using (WebClient webClient = new WebClient())
                {
                    // Folder and file are joined with no separator, so folder must end in a slash,
                    // as the Path from GetFileInfo does. Any failure returns an empty array.
                    result = webClient.DownloadData("https://downloads.example/" + folder + file);
                }
            }
            catch
            {
                result = new byte[0];
            }

            return result;
        }

        public class FileInfo
        {
            public bool IsFolder { get; set; }
            public string Name { get; set; }
            public string Path { get; set; }
        }
    }
}
