using System;
using System.IO;

namespace MileLio.Commons.Utils
{
    public static class ApplicationHelper
    {
        /// <summary>
        /// Carpeta Logs junto al programa que se está ejecutando
        /// </summary>
        public static string GetLogsFolder()
        {
            // Based on the AppDomain base directory, not the working directory. The folder is not
            // created here.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
        }
    }
}
