// Stand-in for System.ServiceProcess.ServiceController, compiled into the installer only off
// Windows: Mono's ServiceController throws NotImplementedException. The print spooler of this
// host is CUPS, so the "spooler" service is the cupsd process. Only the members the installer
// calls are here; the status enum is the framework's own.
using System.Diagnostics;
using System.Threading;

namespace System.ServiceProcess
{
    public class ServiceController
    {
        private readonly string serviceName;

        public ServiceController(string name) : this(name, ".")
        {
        }

        public ServiceController(string name, string machineName)
        {
            serviceName = name;
        }

        private static Process[] Daemons()
        {
            return Process.GetProcessesByName("cupsd");
        }

        public ServiceControllerStatus Status
        {
            get { return Daemons().Length > 0 ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped; }
        }

        public void Stop()
        {
            foreach (Process p in Daemons())
            {
                p.Kill();
            }
        }

        public void Start()
        {
            Process.Start("cupsd").WaitForExit();
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus)
        {
            while (Status != desiredStatus)
            {
                Thread.Sleep(250);
            }
        }
    }
}
