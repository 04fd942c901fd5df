/*
 * Appends timestamped lines to Parts.log in the startup folder. The writer opens on the first
 * Write and stays open, and AutoFlush writes each line to disk at once.
 */
using System;
using System.IO;

using System.Windows.Forms;

namespace Comp
{
    public class ClassLog
    {
        static StreamWriter f;

        public static void Write(string s)
        {
            if (f == null) Open();
            f.WriteLine(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + ": " + s);
        }

        static void Open()
        {

            f = new StreamWriter(Application.StartupPath + "\\Parts.log", true);
            f.AutoFlush = true;
        }

    }
}
