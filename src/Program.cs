using System;
using System.IO;
using System.Windows.Forms;

namespace MBoxToNsfConverter
{
    static class Program
    {
        /// <summary>
        /// The program's own data folder, ending in a separator. Its tempfilesMBox folder holds the
        /// .eml files written for each message while converting.
        /// </summary>
        public static string SpecialFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MBoxToNsfConverter") + Path.DirectorySeparatorChar;

        /// <summary>
        /// Opens the Export Screen on the archive files named on the command line.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Directory.CreateDirectory(SpecialFolder + "tempfilesMBox");
            ConvertForm form = new ConvertForm();
            form.arr_Selected_Folders_Updated.AddRange(args);
            Application.Run(form);
        }
    }
}
