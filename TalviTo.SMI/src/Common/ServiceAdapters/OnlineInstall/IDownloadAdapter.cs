/*
 * Contract for downloading a URL into a local file within a timeout and for hashing a file;
 * callers read Error after a false download or an empty checksum.
 */
using TalviTo.SMI.Common.ServiceAdapters.Events;
using System.Security.Cryptography;
using System.Net.Sockets;

namespace TalviTo.SMI.Common.ServiceAdapters.OnlineInstall;

public interface IDownloadAdapter
{
    public string Error { get; set; }

    public BaseEvent DownloadEvent { get; set; }
    public Task<bool?> DownloadFile(string url, string outFile, int timeout, bool disableKeepAlive = true);
    public string ComputeChecksum(string filePath, string algorithmName);
}
