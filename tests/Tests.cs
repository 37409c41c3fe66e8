/*
 * These tests run the built program under mono against a fresh scratch directory. The directory
 * holds the w32time status file read by the ServiceController and Mono's file-based registry tree.
 * Each test then checks what the program printed, the final service status and whether a poll
 * interval value was written.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using nsWin32Calls;
using w32fixT;
using Xunit;

public class Tests
{
	/// <summary>
	/// Both environment variables are process-wide, so a child process started afterwards reads the
	/// same directory.
	/// </summary>
	static string Scratch(string status)
	{
		var dir = Path.GetTempPath() + Guid.NewGuid();
		Directory.CreateDirectory(dir + "/LocalMachine/system/currentcontrolset/services/w32time/timeproviders/ntpclient");
		File.WriteAllText(dir + "/w32time", status);
		Environment.SetEnvironmentVariable("SERVICES_PATH", dir);
		Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", dir);
		return dir;
	}

	/// <summary>
	/// Running and Stopped cases must end Running with the value written, while Paused must end
	/// Stopped with nothing written.
	/// </summary>
	[Theory]
	[InlineData("Running", "running", true)]
	[InlineData("Stopped", "re-running", true)]
	[InlineData("Paused", "", false)]
	public void W32fixT(string status, string output, bool written)
	{
		var dir = Scratch(status);
		var run = Process.Start(new ProcessStartInfo("mono", typeof(Program).Assembly.Location) { UseShellExecute = false, RedirectStandardOutput = true });
		Assert.Equal(output, run.StandardOutput.ReadToEnd().Trim());
		Assert.Equal(written ? "Running" : "Stopped", File.ReadAllText(dir + "/w32time"));
		var values = Directory.GetFiles(dir, "values.xml", SearchOption.AllDirectories);
		// The match requires a newline between the value's name and its type attribute in
		// values.xml.
		Assert.Equal(written, values.Length > 0 && File.ReadAllText(values[0]).Contains("SpecialPollInterval\"\ntype=\"int\">3600<"));
	}

	[Fact]
	public void StartService()
	{
		var dir = Scratch("Stopped");
		Program.StartService("w32time", 1000);
		Assert.Equal("Running", File.ReadAllText(dir + "/w32time"));
	}

	[Fact]
	public void NamedMutex()
	{
		var handle = Win32Calls.CreateMutex(IntPtr.Zero, true, "test");
		Assert.Equal(0, Marshal.GetLastWin32Error());
		// Opening the same name again must return the same handle and set ERROR_ALREADY_EXISTS.
		Assert.Equal(handle, Win32Calls.CreateMutex(IntPtr.Zero, false, "test"));
		Assert.Equal(Win32Calls.ERROR_ALREADY_EXISTS, Marshal.GetLastWin32Error());
		Assert.True(Win32Calls.ReleaseMutex(handle));
		// The mutex was acquired only once, so a second release must fail.
		Assert.False(Win32Calls.ReleaseMutex(handle));
	}
}
