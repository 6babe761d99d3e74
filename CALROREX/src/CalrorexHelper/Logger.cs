/*
 * Appends timestamped lines tagged with a level to a daily text file in a log directory.
 * Initialize can replace the directory and base name, and it creates the directory. Each write
 * works out the file name from the current date inside a lock, so entries roll over to a new file
 * at local midnight and writers in this process do not interleave. A failed write is shown in a
 * message box instead of being thrown.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;

public static class Logger
{
    private static readonly object _lock = new object();

    /// <summary>
    /// Relative defaults, used until Initialize replaces them; if the directory does not exist,
    /// AppendAllText fails and every write shows a message box.
    /// </summary>
    private static string _logDirectory = "Logs";
    private static string _logFileName = "log.txt"; 


    /// <summary>
    /// Null or empty arguments keep the current values.
    /// </summary>
    public static void Initialize(string logDirectory = null, string logFileName = null)
    {
        if (!string.IsNullOrEmpty(logDirectory))
            _logDirectory = logDirectory;

        if (!string.IsNullOrEmpty(logFileName))
            _logFileName = logFileName;

        try
        {
            if (!Directory.Exists(_logDirectory))
            {
                Directory.CreateDirectory(_logDirectory);
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    private static string GetLogFilePath()
    {
        // Uses local time, so the default name looks like "yyyy-MM-dd_log.txt".
        string baseFileName = $"{DateTime.Now:yyyy-MM-dd}_{_logFileName}";
        return Path.Combine(_logDirectory, baseFileName);
    }

    public static void Log(string message) => WriteLog("INFO", message);
    public static void Error(string message) => WriteLog("ERROR", message);
    public static void Warning(string message) => WriteLog("WARNING", message);

    private static void WriteLog(string level, string message)
    {
        try
        {
            string logMessage = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {message}";
            // The timestamp is taken before the lock, so lines from different threads can be
            // written slightly out of time order.
            lock (_lock)
            {
                string filePath = GetLogFilePath();
                File.AppendAllText(filePath, logMessage + Environment.NewLine, Encoding.UTF8);
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
