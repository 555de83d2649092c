/*
 * Downloads a URL to a local file and computes a hex hash of a file, reporting failure through the
 * return value (false or null) and a message in the shared Error property instead of throwing.
 * DownloadFile streams the response body to disk once headers arrive, and ComputeChecksum reads a
 * file through a hash algorithm chosen by name, so a caller can download and then verify. Neither
 * method clears Error on success, so it should be read only after a failure.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading.Tasks;

using TalviTo.SMI.Common.ServiceAdapters.Events;

namespace TalviTo.SMI.Common.ServiceAdapters.OnlineInstall
{
    public class DownloadAdapter : IDownloadAdapter
    {
        public DownloadAdapter()
        {
            DownloadEvent = new BaseEvent();
        }

        public string      Error        { get; set; }
        public BaseEvent   DownloadEvent { get; set; }

        /// <summary>
        /// Returns true only once the whole body has been written; every failure returns false with
        /// Error set. timeout is taken as seconds.
        /// </summary>
        public async Task<bool?> DownloadFile(string url, string outFile, int timeout, bool disableKeepAlive = true)
        {
            // Checked before the try, so an empty path fails without building a client; fileName
            // is used only in messages.
            if (string.IsNullOrEmpty(outFile))
            {
                Error = "Invalid file to download";
                return false;
            }
            string fileName = Path.GetFileName(outFile);

            try
            {   
                using (HttpClientHandler httpClientHandler = new HttpClientHandler())
                {
                    // When set, the proxy is bypassed and at most one connection per server is
                    // allowed.
                    if (disableKeepAlive)
                    {
                       httpClientHandler.UseProxy              = false;
                       httpClientHandler.MaxConnectionsPerServer = 1;
                    }

                    using (HttpClient client = new HttpClient(httpClientHandler))
                    {
                        client.Timeout = TimeSpan.FromSeconds(timeout);

                        // ResponseHeadersRead returns once headers arrive, so the body streams to
                        // disk rather than being buffered whole in memory.
                        using (HttpResponseMessage response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
                        {
                            // Only 200 counts as success; any other status, such as 204 or 206,
                            // returns false.
                            if (response.StatusCode == HttpStatusCode.OK)
                            {
                                using (Stream    contentStream  = await response.Content.ReadAsStreamAsync())
                                using (Stream    fileStream     = new FileStream(outFile, FileMode.Create, FileAccess.Write, FileShare.None, 81920, true))
                                {
                                    await contentStream.CopyToAsync(fileStream);
                                }
                            }
                            else
                            {
                                Error = $"Failed to download {fileName}. ({response.StatusCode})";
                                return false;
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                Error = "Exception downloading " + fileName + " " + e.Message;
                return false;
            }
        }

        public string ComputeChecksum(string filePath, string algorithmName)
        {
            try
            {
                if (string.IsNullOrEmpty(filePath))
                {
                    Error = "Invalid file name.";
                    return null;
                }
                if (!File.Exists(filePath))
                {
                    Error = $"File {filePath} does not exist.";
                    return null;
                }

                using (FileStream fileStream = File.OpenRead(filePath))
                {
                    // Unknown names such as "XYZ" yield null, while "SHA256" yields an instance.
                    HashAlgorithm algorithm = HashAlgorithm.Create(algorithmName);
                    if( null == algorithm)
                    {
                        Error = $"Invalid algorithm name, {algorithmName}";
                        return null;
                    }

                    // Bytes 0x0A, 0xFF become "0A-FF" from BitConverter, then "0AFF".
                    return BitConverter.ToString(algorithm.ComputeHash(fileStream)).Replace("-", "").ToUpperInvariant();
                }
            }
            catch (Exception e)
            {
                Error = e.Message;
                return null;
            }
        }
    }
}
