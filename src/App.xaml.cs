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
            // With no arguments, any file left by an earlier launch stays in place.
            if (e.Args.Length != 0)
            {
                string commonPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

                commonPath += "\\PlayDesigner";

                commonPath += "\\PlayDesigner" + ".filename";

                // The writer appends, so the old file is removed first; otherwise names from
                // earlier launches would pile up.
                if(File.Exists(commonPath))
                    File.Delete(commonPath);
                // The PlayDesigner folder must already exist, or opening the writer throws.
                using (StreamWriter writer = new StreamWriter(commonPath, true))
                {


                    if (e.Args.Count() > 1)
                    {
                        String filename = String.Empty;
                        foreach (string item in e.Args)
                        {
                            filename += item;
                            if(item != e.Args.Last())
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
