// Stand-in for the setup programs of the sample disc: each package's Setup.exe, the port
// manager's Quick.exe, and DPInst.exe / DPInst64.exe beside the plug-and-play INF. Installing
// copies this program to each path listed in the .ini named after the running exe (Setup.exe
// reads Setup.ini beside it), the files the installer then checks for; the copies are the
// installed programs (status monitor, OPOS setup). Without an .ini, as an installed copy or as
// DPInst, it installs nothing and ends with exit code 0.
using System;
using System.IO;
using System.Reflection;

static class SampleSetup
{
    static int Main(string[] args)
    {
        string self = Assembly.GetExecutingAssembly().Location;
        string ini = Path.ChangeExtension(self, ".ini");
        if (!File.Exists(ini))
        {
            return 0;
        }
        foreach (string line in File.ReadAllLines(ini))
        {
            string target = line.Trim().Replace('\\', Path.DirectorySeparatorChar);
            if (target.Length == 0 || target.StartsWith(";"))
            {
                continue;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(self, target, true);
        }
        return 0;
    }
}
