// STAND-IN, not the real library: the Windows Script Host Object Model type library
// (IWshRuntimeLibrary) is a Windows COM component that no package registry serves, and the
// dotnet CLI cannot import a COM type library. This file holds only what MainWindow.CreateIcon
// calls, so the project builds with the dotnet CLI. A build with this stand-in makes no shortcut,
// on Windows either: these are plain .NET interfaces, so the Windows Script Host object does not
// cast to them. Visual Studio's MSBuild takes the real type library instead (see
// src/PlayLauncher.csproj).
namespace IWshRuntimeLibrary
{
    public interface WshShell
    {
        object CreateShortcut(string PathLink);
    }

    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string Description { get; set; }
        string IconLocation { get; set; }
        string Arguments { get; set; }
        string WorkingDirectory { get; set; }
        void Save();
    }
}
