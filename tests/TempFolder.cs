using System.IO;

namespace TalviTo.Tests
{
    /// <summary>A test class's own temporary folder, made for each test and deleted after it.</summary>
    public abstract class TempFolder : IDisposable
    {
        protected readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose() => Directory.Delete(Folder, true);
    }
}
