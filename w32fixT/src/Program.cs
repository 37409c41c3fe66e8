/*
 * Reads the Windows Time (w32time) service state once and acts on it: if running, it sets the NTP
 * client's SpecialPollInterval registry value to 3600; if stopped, it starts the service and then
 * sets the same value; in any other state it stops the service. StartService is a separate helper
 * that Main does not call.
 */
using System;
using System.ServiceProcess;
using Microsoft.Win32;

namespace w32fixT
{
    class Program
    {
        static void Main(string[] args)
        {
            ServiceController sc = new ServiceController();
            sc.ServiceName = "w32time";
            // The enum is turned into text once, so both comparisons below use this single
            // snapshot of the state.
            string status = sc.Status.ToString();

            if(status=="Running")
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\W32Time\TimeProviders\NtpClient", true))
                    key.SetValue("SpecialPollInterval", 3600, RegistryValueKind.DWord);
                System.Console.WriteLine("running");
            }
            else if(status=="Stopped")
            {
                // Start does not wait for the Running state, so the registry write that follows
                // does not depend on the service having finished starting.
                sc.Start();
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\W32Time\TimeProviders\NtpClient", true))
                    key.SetValue("SpecialPollInterval", 3600, RegistryValueKind.DWord);
                System.Console.WriteLine("re-running");


            }
            else
            {
                // Covers the pending and paused states.
                sc.Stop();
            }

            
            
            
        }
        public static void StartService(string serviceName, int timeoutMilliseconds)
        {
            ServiceController service = new ServiceController(serviceName);
            // All exceptions, including a timeout from WaitForStatus, are passed on to the caller,
            // so it learns whether the service started.
            try
            {
                TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);

                service.Start();
                // Blocks until the service is Running, or throws once the timeout passes.
                service.WaitForStatus(ServiceControllerStatus.Running, timeout);
            }
            catch
            {
                throw;
            }
        }
    }
}
