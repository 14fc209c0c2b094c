using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;

namespace SyleVia.Utilities
{
    /// <summary>
    /// File, name and cursor helpers shared by the tab strips and the viewer.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Longest name shown on a tab; longer names are cut to this length.
        /// </summary>
        public const int MAX_NAME_LENGTH = 100;

        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetCursorPos(out POINT lpPoint);

        /// <summary>
        /// The mouse position in screen coordinates.
        /// </summary>
        public static Point Win32GetCursorPos()
        {
            POINT p;
            GetCursorPos(out p);
            return new Point(p.X, p.Y);
        }

        /// <summary>
        /// Copies a folder with all its files and sub folders; the target is created if missing.
        /// </summary>
        public static void CopyDirectory(string sourceDir, string targetDir, bool overwrite)
        {
            DirectoryInfo source = new DirectoryInfo(sourceDir);
            if (!source.Exists) throw new DirectoryNotFoundException(sourceDir);
            Directory.CreateDirectory(targetDir);
            foreach (FileInfo f in source.GetFiles())
                f.CopyTo(Path.Combine(targetDir, f.Name), overwrite);
            foreach (DirectoryInfo d in source.GetDirectories())
                CopyDirectory(d.FullName, Path.Combine(targetDir, d.Name), overwrite);
        }

        /// <summary>
        /// Returns name when it is not in names, else name followed by the lowest free " (n)". With
        /// ignoreCase, a name that differs only in letter case is taken, as file names are.
        /// </summary>
        public static string FindNextName(string name, List<string> names, bool ignoreCase = false)
        {
            StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            if (names == null || !names.Exists(taken => string.Equals(taken, name, comparison))) return name;
            int n = 1;
            while (names.Exists(taken => string.Equals(taken, name + " (" + n + ")", comparison))) n++;
            return name + " (" + n + ")";
        }

        /// <summary>
        /// A top category folder holds sub category folders, which hold files only.
        /// </summary>
        public static bool IsTopCatDirectory(string path)
        {
            if (path == null) return false;
            DirectoryInfo di = new DirectoryInfo(path);
            if (!di.Exists) return false;
            DirectoryInfo[] subdirs = di.GetDirectories();
            if (subdirs.Length == 0) return false;
            foreach (DirectoryInfo d in subdirs)
            {
                if (d.GetDirectories().Length > 0) return false;
            }
            return true;
        }

        /// <summary>
        /// Replaces the characters a file name may not hold with '_'.
        /// </summary>
        public static string SafeFileName(string name)
        {
            if (name == null) return null;
            foreach (char c in Path.GetInvalidFileNameChars()) name = name.Replace(c, '_');
            return name;
        }

        /// <summary>
        /// Keeps only letters, digits, spaces, '-' and '_' (others become '_').
        /// </summary>
        public static string StrongSafeFileName(string name)
        {
            if (name == null) return null;
            StringBuilder sb = new StringBuilder(name.Length);
            foreach (char c in name) sb.Append(char.IsLetterOrDigit(c) || c == ' ' || c == '-' || c == '_' ? c : '_');
            return sb.ToString();
        }
    }
}
