// Stand-in for the WMI classes of System.Management that ProgressEnd.Reboot uses to call
// Win32_OperatingSystem.Win32Shutdown, compiled into the installer only off Windows, where Mono
// does not carry WMI out. It never shuts down or reboots: each Win32Shutdown request is recorded
// as a line (time and flags) in the file named by FP_REBOOT_LOG, or reboot-requests.log in the
// temporary folder.
using System.Collections;
using System.IO;

namespace System.Management
{
    public class ConnectionOptions
    {
        public ImpersonationLevel Impersonation;
        public bool EnablePrivileges;
    }

    public class ObjectQuery
    {
        public readonly string QueryString;

        public ObjectQuery(string query)
        {
            QueryString = query;
        }
    }

    public class ManagementScope
    {
        public readonly string Path;

        public ManagementScope(string path, ConnectionOptions options)
        {
            Path = path;
        }

        public void Connect()
        {
        }
    }

    public class ManagementBaseObject : IDisposable
    {
        private readonly Hashtable properties = new Hashtable();

        public object this[string propertyName]
        {
            get { return properties[propertyName]; }
            set { properties[propertyName] = value; }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The one Win32_OperatingSystem instance of this host.
    /// </summary>
    public class ManagementObject : ManagementBaseObject
    {
        public ManagementBaseObject GetMethodParameters(string methodName)
        {
            return new ManagementBaseObject();
        }

        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, object options)
        {
            string log = Environment.GetEnvironmentVariable("FP_REBOOT_LOG");
            if (string.IsNullOrEmpty(log))
            {
                log = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "reboot-requests.log");
            }
            File.AppendAllText(log, DateTime.Now.ToString("s") + " " + methodName + " Flags=" + inParameters["Flags"] + Environment.NewLine);
            return new ManagementBaseObject();
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly ObjectQuery query;

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            this.query = query;
        }

        public ManagementObject[] Get()
        {
            if (query.QueryString.IndexOf("Win32_OperatingSystem", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return new ManagementObject[] { new ManagementObject() };
            }
            return new ManagementObject[0];
        }

        public void Dispose()
        {
        }
    }
}
