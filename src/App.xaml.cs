/*
 * Saves any command-line arguments, joined by spaces, to a file in the user's local application
 * data folder, replacing the file from earlier launches.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;

namespace PlayLauncher
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            // With no arguments nothing is written, and a file left by an earlier launch stays as
            // it is.
            if (e.Args.Length != 0)
            {
                string commonPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

                commonPath += "\\PlayDesigner";
                Directory.CreateDirectory(commonPath);

                commonPath += "\\PlayDesigner" + ".filename";

                // Deleting first means the writer below, though it appends, starts from an empty
                // file.
                if(File.Exists(commonPath))
                    File.Delete(commonPath);
                using (StreamWriter writer = new StreamWriter(commonPath, true))
                {


                    if (e.Args.Count() > 1)
                    {
                        String filename = String.Empty;
                        // Puts single spaces between the arguments, so "My" and "Play.pd" become
                        // "My Play.pd".
                        for (int i = 0; i < e.Args.Length; i++)
                        {
                            filename += e.Args[i];
                            if(i != e.Args.Length - 1)
                                filename += " ";
                        }
                        writer.Write(filename);
                    }
                    else
                        writer.Write(e.Args[0]);
                }
            }
        }
    }

}
