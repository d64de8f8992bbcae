namespace ZenneNor
{
    using System;
    using System.Diagnostics;
    using System.IO;

    /// <summary>
    /// Process-wide log. Writes "[time] level message" lines through System.Diagnostics.Trace, so
    /// every trace listener sees them, and to the log file and the console chosen by Init. Usable
    /// before Init: then only Trace gets the lines.
    /// </summary>
    public static class Logger
    {
        private static readonly object sync = new object();
        private static StreamWriter writer = null;
        private static bool console = false;

        public static TraceLevel LogLevel { get; private set; } = TraceLevel.Info;

        public static string LogTextFile { get; private set; }

        /// <summary>
        /// Throws ArgumentException for a level outside TraceLevel or an invalid file name.
        /// </summary>
        public static void Init(TraceLevel level, bool autoFlush, string file, bool console)
        {
            if (!Enum.IsDefined(typeof(TraceLevel), level))
                throw new ArgumentException(string.Format("Invalid log level {0}", level), "level");
            StreamWriter newWriter = null;
            if (!string.IsNullOrEmpty(file))
            {
                string path = Path.GetFullPath(file);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // Let go of the open file first: opening it a second time for writing fails.
                lock (sync) { if (null != writer) writer.Dispose(); writer = null; }
                newWriter = new StreamWriter(path, true) { AutoFlush = autoFlush };
            }
            lock (sync)
            {
                if (null != writer)
                    writer.Dispose();
                writer = newWriter;
                LogLevel = level;
                LogTextFile = file;
                Logger.console = console;
            }
        }

        public static void Verbose(string format, params object[] args) { Write(TraceLevel.Verbose, format, args); }

        public static void Info(string format, params object[] args) { Write(TraceLevel.Info, format, args); }

        public static void Warning(string format, params object[] args) { Write(TraceLevel.Warning, format, args); }

        public static void Error(string format, params object[] args) { Write(TraceLevel.Error, format, args); }

        private static void Write(TraceLevel level, string format, object[] args)
        {
            if (level > LogLevel)
                return;
            string message = (null == args || 0 == args.Length) ? format : string.Format(format, args);
            string line = string.Format("[{0:yyyy-MM-dd HH:mm:ss.fff}] {1} {2}", DateTime.Now, level, message);
            lock (sync)
            {
                Trace.WriteLine(line);
                if (null != writer)
                    writer.WriteLine(line);
                if (console)
                    Console.WriteLine(line);
            }
        }
    }
}
