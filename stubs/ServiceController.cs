// Stand-in for the Windows service control manager: a service's status is the file $SERVICES_PATH/name.
using System.IO;

namespace System.ServiceProcess
{
	public enum ServiceControllerStatus { Stopped = 1, StartPending, StopPending, Running, ContinuePending, PausePending, Paused }

	public class ServiceController
	{
		public ServiceController(string name = null) { ServiceName = name; }
		public string ServiceName { get; set; }
		string FilePath => Environment.GetEnvironmentVariable("SERVICES_PATH") + "/" + ServiceName;
		string StatusFile => File.Exists(FilePath) ? FilePath : throw new InvalidOperationException(ServiceName);
		public ServiceControllerStatus Status => (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), File.ReadAllText(StatusFile));
		/// <summary>
		/// Start writes Running at once and never throws, unlike Windows, which throws for a
		/// running service.
		/// </summary>
		public void Start() => File.WriteAllText(StatusFile, "Running");
		public void Stop() => File.WriteAllText(StatusFile, "Stopped");

		public void WaitForStatus(ServiceControllerStatus status, TimeSpan timeout)
		{
			for (var end = DateTime.Now + timeout; Status != status; Threading.Thread.Sleep(100))
				if (DateTime.Now > end) throw new TimeoutException();
		}
	}
}
