using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using SystemEditor.CM1000Communicator;
using SystemEditor.CM1000Communicator.Tasks;
using Xunit;

namespace SystemEditor.Tests
{
	// The CM1000 communicator (SystemEditor.CM1000Communicator): its tasks run by the TaskManager over the serial port, against
	// the device stand-in (stubs/cm1000.py) on a pseudo-terminal. Mono needs stubs/ptymodem.c
	// preloaded to open a pty as a serial port (.ci/run does it).
	public class CM1000Tests : IDisposable
	{
		readonly string folder = Path.Combine(Path.GetTempPath(), "cm1000-" + Guid.NewGuid());
		readonly Process device;
		readonly SerialDataCommunicator communicator = new SerialDataCommunicator();
		readonly TaskManager manager;

		public CM1000Tests()
		{
			Directory.CreateDirectory(Path.Combine(folder, "results"));
			// The 80 lines take 14 bytes each for i below 10 and 15 bytes each from 10 to 79,
			// giving 140 + 1050 = 1190 bytes, which passes the size check in
			// DownloadsAResultOfSeveralPackages.
			File.WriteAllText(Path.Combine(folder, "results", "R0001.041"), string.Concat(Enumerable.Range(0, 80).Select(i => "level " + i + " dBmV\r\n")));
			File.WriteAllText(Path.Combine(folder, "results", "R0002.044"), "channel 5 ok\r\n");
			string link = Path.Combine(folder, "port");
			string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "stubs", "cm1000.py"));
			device = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" --link \"{1}\" --results \"{2}\" --received \"{3}\"",
				script, link, Path.Combine(folder, "results"), Path.Combine(folder, "received"))) { UseShellExecute = false, RedirectStandardOutput = true });
			device.StandardOutput.ReadLine();
			communicator.PortName = link;
			communicator.TimeOut = 2000;
			// Connect is not public on DataCommunicator, so it is called through reflection, and
			// it must return true before any task runs.
			Assert.True((bool)typeof(DataCommunicator).GetMethod("Connect", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(communicator, null));
			manager = new TaskManager(communicator);
		}

		public void Dispose()
		{
			typeof(DataCommunicator).GetMethod("DisConnect", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(communicator, null);
			Process.Start("kill", "-CONT " + device.Id).WaitForExit();
			device.Kill();
			device.WaitForExit();
			Directory.Delete(folder, true);
		}

		// Begins the task and waits for its final state.
		TaskResultArgs Run(Task task)
		{
			TaskResultArgs result = null;
			ManualResetEvent done = new ManualResetEvent(false);
			// InProgress reports are ignored, so result holds only the last non-InProgress
			// arguments.
			TaskInProgressHandler handler = (sender, args) => { if (args.State != TaskFinishState.InProgress) { result = args; done.Set(); } };
			manager.TaskInProgress += handler;
			Assert.Equal(TaskBeginState.Success, manager.BeginTask(task));
			// The 20-second bound makes a task that never finishes fail the test instead of
			// hanging it.
			Assert.True(done.WaitOne(20000));
			manager.TaskInProgress -= handler;
			Assert.False(manager.IsTaskInProgress);
			return result;
		}

		[Fact]
		public void ListsTheResultsOnTheDevice()
		{
			ListTestResultArgs list = Assert.IsType<ListTestResultArgs>(Run(new ListTestResultTask()));
			Assert.Equal(TaskFinishState.Success, list.State);
			// R0001.041 is expected to come back split into the name R0001 and the type 041, in
			// this order.
			Assert.Equal(new[] { "R0001/041", "R0002/044" }, list.TestResultInfoList.Select(info => info.FileName + "/" + info.Type));
			// Only the date is compared; the time of day is not checked.
			Assert.Equal(File.GetLastWriteTime(Path.Combine(folder, "results", "R0001.041")).Date, list.TestResultInfoList[0].TestDateTime.Date);
		}

		[Fact]
		public void DownloadsAResultOfSeveralPackages()
		{
			byte[] expected = File.ReadAllBytes(Path.Combine(folder, "results", "R0001.041"));
			Assert.True(expected.Length > 1024);
			DownloadTestResultArgs download = Assert.IsType<DownloadTestResultArgs>(Run(new DownloadTestResultTask { FileName = "R0001.041" }));
			Assert.Equal(TaskFinishState.Success, download.State);
			Assert.Equal(expected, download.FileBuffer);
		}

		[Fact]
		public void UploadsASystemFileByteForByte()
		{
			byte[] file = new byte[1300];
			// 1300 bytes, each i * 7 wrapped to a byte by the cast; for example, i = 40 gives 280
			// - 256 = 24.
			for (int i = 0; i < file.Length; i++) file[i] = (byte)(i * 7);
			new byte[] { 0x00, 0x16, 0x01, 0x00 }.CopyTo(file, 0);
			TaskResultArgs upload = Run(new UploadSystemFileTask { FileName = "plan.bin", DataBuffer = file });
			Assert.Equal(TaskFinishState.Success, upload.State);
			Assert.Equal(file, File.ReadAllBytes(Path.Combine(folder, "received", "plan.bin")));
		}

		// A device that does not answer ends the task in a time-out; while it waits, the manager
		// refuses a second task.
		[Fact]
		public void SilentDeviceTimesOutAndRefusesASecondTask()
		{
			// SIGSTOP freezes the device, so no answer arrives until the time-out.
			Process.Start("kill", "-STOP " + device.Id).WaitForExit();
			TaskResultArgs result = null;
			ManualResetEvent done = new ManualResetEvent(false);
			// Unlike Run, this handler keeps whichever report comes first.
			manager.TaskInProgress += (sender, args) => { result = args; done.Set(); };
			Assert.Equal(TaskBeginState.Success, manager.BeginTask(new ListTestResultTask()));
			Assert.Equal(TaskBeginState.AnotherTaskInProgress, manager.BeginTask(new DownloadTestResultTask { FileName = "R0002.044" }));
			// 10 seconds leaves room beyond the communicator's TimeOut of 2000.
			Assert.True(done.WaitOne(10000));
			Assert.Equal(TaskFinishState.TimeOut, result.State);
			Assert.False(manager.IsTaskInProgress);
		}

		// A listing or a result whose bytes do not add up to the device's checksum (here text outside
		// ASCII, which the port reads as "?") is refused.
		[Fact]
		public void ListingOrResultThatFailsItsChecksumIsRefused()
		{
			// One file spoils the listing through its name, and the other spoils its download
			// through its content.
			File.WriteAllText(Path.Combine(folder, "results", "R\u00e90003.059"), "x");
			File.WriteAllText(Path.Combine(folder, "results", "R0004.059"), "caf\u00e9");
			Assert.Equal(TaskFinishState.CheckSumError, Run(new ListTestResultTask()).State);
			Assert.Equal(TaskFinishState.CheckSumError, Run(new DownloadTestResultTask { FileName = "R0004.059" }).State);
		}
	}
}
