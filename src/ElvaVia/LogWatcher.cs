/*
 * Follows a text file as it grows and raises TextChanged with the text added since the last read.
 * The watcher and one shared-read stream are set up together in the constructor. OnChanged reads
 * from the stream's current position to the end, so each event carries only new text. Dispose
 * unsubscribes and closes both reader and stream once.
 */
using System;
using System.IO;

namespace ElvaVia
{
    public class LogWatcher : FileSystemWatcher
    {
        public FileStream stream;
        public StreamReader reader;
        
        private string filePath;
        private bool disposed;
        private DateTime lastRead = DateTime.MinValue;

        public LogWatcher(string filePath)
        {
            this.Path = System.IO.Path.GetDirectoryName(filePath);
            this.NotifyFilter = NotifyFilters.Size | NotifyFilters.LastWrite;
            this.Filter = System.IO.Path.GetFileName(filePath);
            this.Changed += new FileSystemEventHandler(OnChanged);

            // ReadWrite sharing lets the writing process keep the file open; FileMode.Open throws
            // if the file does not exist.
            this.stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            this.reader = new StreamReader(stream);
            // Starting at the end means text already in the file is never reported.
            this.stream.Position = this.stream.Length;
            this.filePath = filePath;
            this.EnableRaisingEvents = true;
        }

        public void ClearStreamPosition()
        {
            stream.Position = 0;
        }
        
        public void OnChanged(object o, FileSystemEventArgs e)
        {
            DateTime lastWriteTime = File.GetLastWriteTime(filePath);
            // A single write can raise several Changed events; comparing the last-write time skips
            // those that repeat the one already handled.
            if (lastWriteTime != lastRead)
            {
                lastRead = lastWriteTime;
                string contents = reader.ReadToEnd();
                if (TextChanged != null)
                    TextChanged(this, new LogWatcherEventArgs(contents));
            }
        }
        /// <summary>
        /// 로그의 TextChanged 이벤트 핸들러
        /// </summary>
        /// <param name="sender">로그</param>
        /// <param name="e">새로운 로그 문자열</param>
        public delegate void LogWatcherEventHandler(object sender, LogWatcherEventArgs e);
        public event LogWatcherEventHandler TextChanged;

        ~LogWatcher()
        {
            this.Dispose(false);
        }

        protected override void Dispose(bool disposing)
        {
            // The flag makes a second call return at once, so the reader and stream are closed
            // only once.
            if (disposed) return;
            base.Dispose(disposing);
            
            Changed -= new FileSystemEventHandler(OnChanged);
            if (reader != null) reader.Close();
            if (stream != null) stream.Close();
            disposed = true;
        }
    }
    public class LogWatcherEventArgs : EventArgs
    {
        public string Contents;

        public LogWatcherEventArgs(string Contents)
        {
            this.Contents = Contents;
        }
    }
}
