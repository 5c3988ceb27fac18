using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.CodeDom.Compiler;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using DradeZa.Calvilia.Base.Utility.Model;

namespace DradeZa.Calvilia.Base.Utility.Handler
{
    // Use a file system lock to ensure that only one holder at a time accesses the resource
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal class FileLockHandler : IDisposable
    {
        public string FilePath { get; }
        public LockInfo Lock { get; private set; }

        private bool _disposed;

        public FileLockHandler(string path, Guid id, string name) :
            this(path, id, name, 10000, DateTime.MaxValue, null)
        {
        }

        public FileLockHandler(string path, Guid id, string name, int timeoutMs, DateTime expires, object data)
        {
            if (id == Guid.Empty)
                throw new ArgumentException("Id must be a valid Guid");
            if (string.IsNullOrEmpty(path))
                throw new ArgumentException("Path cannot be null or empty");

            FilePath = Path.GetFullPath(path);
            FileStream lockFile = null;
            try
            {
                var start = DateTime.Now;
                var retryCount = 0;
                LockInfo fileLock;

                while (true)
                {
                    lockFile = OpenLockFile(FilePath, timeoutMs);
                    fileLock = LoadLock(lockFile);

                    if (fileLock == null || fileLock.Id == id)
                        break;

                    lockFile.Dispose();
                    lockFile = null;

                    if (DateTime.Now.Subtract(start).TotalMilliseconds > timeoutMs)
                        throw new FileLockException(string.Format(CultureInfo.CurrentCulture,"Timeout while trying to obtain the lock. The file is already locked by {0}", fileLock.Name));

                    retryCount++;
                    Thread.Sleep(Math.Min(100, 20 * retryCount));
                }

                fileLock = new LockInfo(id, name, expires, data);
                lockFile.Seek(0, SeekOrigin.Begin);
                lockFile.SetLength(0);
                SaveLock(fileLock, lockFile);
                Lock = fileLock;
            }
            finally
            {
                lockFile?.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                if (Lock != null)
                {
                    using (var lockFile = OpenLockFile(FilePath, 10000))
                    {
                        var fileLock = LoadLock(lockFile);
                        if (fileLock != null && fileLock.Id == Lock.Id)
                        {
                            File.Delete(FilePath);
                            Lock = null;
                        }
                    }
                }
            }

            _disposed = true;
        }

        // Read the Lock from a file
        public static LockInfo CheckLock(string path)
        {
            using (FileStream lockFile = OpenLockFile(path, 10000))
                return LoadLock(lockFile);
        }

        // Load the Lock information from a file, if it's not yet expired; an empty file yields no Lock
        private static LockInfo LoadLock(FileStream lockFile)
        {
            LockInfo result = null;
            if (lockFile.Length > 0)
            {
                var serializer = new XmlSerializer(typeof(LockInfo));
                using (var reader = XmlReader.Create(lockFile))
                    result = (LockInfo)serializer.Deserialize(reader);
                if (result.ExpirationTime < DateTime.Now)
                {
                    result = null;
                }
            }

            return result;
        }

        // Open the lock file for read/write and with locking enabled
        private static FileStream OpenLockFile(string path, int timeoutMs)
        {
            var start = DateTime.Now;
            var retryCount = 0;
            IOException lastException = null;

            do
            {
                try
                {
                    return new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Delete);
                }
                catch (IOException ex)
                {
                    lastException = ex;
                    retryCount++;
                    Thread.Sleep(Math.Min(100, 20 * retryCount));
                }
            } while (DateTime.Now.Subtract(start).TotalMilliseconds <= timeoutMs);

            throw new FileLockException("Failed to acquire the lock within the specified time", lastException);
        }

        // Save a Lock to a file
        private static void SaveLock(LockInfo lockInfo, FileStream lockFile)
        {
            var serializer = new XmlSerializer(typeof(LockInfo));
            serializer.Serialize(lockFile, lockInfo);
        }
    }
}
