using System;
using System.IO;

namespace Binder.CommonStaticConstant
{
    /// <summary>
    /// Constants common to all Binder classes
    /// </summary>
    public static class BCommonStaticConstant
    {
        public const string strTAB = "\t";

        /// <summary>
        /// Folder of the running exe
        /// </summary>
        public static string GetExePath
        {
            get { return (AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar)); }
        }

        /// <summary>
        /// Installation root (log files, XML files): the exe folder
        /// </summary>
        public static readonly string strPathInstRoot = GetExePath;

        /// <summary>
        /// Local images (icons)
        /// </summary>
        public static readonly string strPathImageLocal = Path.Combine(GetExePath, "Images");
    }
}
