using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using SystemEditor.AT2500Comm;
using Xunit;

namespace SystemEditor.Tests
{
	// The AT2500 explorer's file system (SystemEditor.AT2500) over the analyzer protocol, against the analyzer
	// stand-in (stubs/at2500.py) serving a folder on 127.0.0.1.
	public class AT2500Tests : IDisposable
	{
		readonly string folder = Path.Combine(Path.GetTempPath(), "at2500-" + Guid.NewGuid());
		readonly Process analyzer;
		readonly DrarorenFileSystem fs = new DrarorenFileSystem();

		public AT2500Tests()
		{
			Directory.CreateDirectory(Path.Combine(folder, "Data"));
			File.WriteAllText(Path.Combine(folder, "Data", "trace.txt"), "trace");
			analyzer = Start(fs, string.Empty);
		}

		// The stand-in analyzer on a free port, fs connected to it.
		Process Start(DrarorenFileSystem client, string options)
		{
			string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "stubs", "at2500.py"));
			Process process = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" --port 0 --folder \"{1}\" --reboot-seconds 1 {2}", script, folder, options))
				{ UseShellExecute = false, RedirectStandardOutput = true });
			string[] address = process.StandardOutput.ReadLine().Split(':');
			client.ServerAddress = address[0];
			client.ServerPort = int.Parse(address[1]);
			Assert.True(client.Connect());
			return process;
		}

		// An analyzer that answers a wrong CRC: the upload reports the damaged file and leaves
		// none, so a firmware upgrade finds nothing to restart with.
		[Fact]
		public void ADamagedUploadIsReportedAndNotLeftOnTheAnalyzer()
		{
			DrarorenFileSystem damaging = new DrarorenFileSystem();
			Process wrong = Start(damaging, "--wrong-crc");
			try
			{
				Exception error = null;
				damaging.ErrorOccurred += (sender, e) => error = e.Error;
				IFolderItem firmware = (IFolderItem)damaging.SystemRoot.EnumItems().Single(item => item.Name == "Firmware");
				using (Stream output = ((IWebFolderItem)firmware).UploadFile("AT2500_2.1.fw", 3).Open(AccessMode.Write))
					output.Write(new byte[] { 1, 2, 3 }, 0, 3);
				Assert.Equal("The file arrived damaged on the analyzer.", error.Message);
				Assert.Empty(firmware.EnumItems());
			}
			finally
			{
				damaging.Disconnect();
				wrong.Kill();
				wrong.WaitForExit();
			}
		}

		public void Dispose()
		{
			fs.Disconnect();
			if (!analyzer.HasExited)
				analyzer.Kill();
			analyzer.WaitForExit();
			Directory.Delete(folder, true);
		}

		IFolderItem Data()
		{
			return (IFolderItem)fs.SystemRoot.EnumItems().Single(item => item.Name == "Data");
		}

		[Fact]
		public void LogsOnListsTheFoldersAndLogsOff()
		{
			Assert.Equal(new[] { "Data", "Firmware" }, fs.SystemRoot.EnumItems().Select(item => item.Name));
			IFileItem trace = Data().EnumItems().Single();
			Assert.Equal("trace.txt", trace.Name);
			Assert.Equal(5, trace.Size);
			Assert.False(trace.IsFolder);
			fs.Disconnect();
			Assert.Equal(ServiceStatus.Disconnected, fs.Status);
			Assert.Null(fs.SystemRoot);
		}

		// An upload of several blocks arrives whole (the client checks the analyzer's CRC-32 of
		// it), and a download gives the same bytes back.
		[Fact]
		public void UploadsAndDownloadsByteForByte()
		{
			byte[] data = new byte[10000];
			new Random(7).NextBytes(data);
			Exception error = null;
			fs.ErrorOccurred += (sender, e) => error = e.Error;
			IFileItem file = ((IWebFolderItem)Data()).UploadFile("plan.bin", data.Length);
			using (Stream output = file.Open(AccessMode.Write))
				output.Write(data, 0, data.Length);
			Assert.Null(error);
			Assert.Equal(data, File.ReadAllBytes(Path.Combine(folder, "Data", "plan.bin")));

			MemoryStream copy = new MemoryStream();
			using (Stream input = Data().EnumItems().Single(item => item.Name == "plan.bin").Open(AccessMode.Read))
				input.CopyTo(copy);
			Assert.Equal(data, copy.ToArray());
		}

		[Fact]
		public void RenamesAndDeletesOnTheAnalyzer()
		{
			IFileItem trace = Data().EnumItems().Single();
			Assert.False(trace.Rename("a/b.txt"));
			Assert.True(trace.Rename("renamed.txt"));
			Assert.True(File.Exists(Path.Combine(folder, "Data", "renamed.txt")));
			Assert.True(trace.Delete());
			Assert.Empty(Data().EnumItems());
			Assert.False(trace.Delete());
		}

		// After a firmware upload the analyzer restarts: it drops the session, refuses for a
		// while, then takes a new logon and reports the new firmware.
		[Fact]
		public void RestartsAfterAFirmwareUploadAndTakesAReconnect()
		{
			IFolderItem firmware = (IFolderItem)fs.SystemRoot.EnumItems().Single(item => item.Name == "Firmware");
			using (Stream output = ((IWebFolderItem)firmware).UploadFile("AT2500_2.1.fw", 3).Open(AccessMode.Write))
				output.Write(new byte[] { 1, 2, 3 }, 0, 3);
			Assert.Equal("1.0", fs.FirmwareVersion);
			fs.Reboot();
			Assert.Equal(ServiceStatus.Disconnected, fs.Status);
			Assert.False(fs.Connect());
			Thread.Sleep(1500);
			Assert.True(fs.Connect());
			Assert.Equal("AT2500_2.1", fs.FirmwareVersion);
		}

		[Fact]
		public void ConnectingWhereNothingListensFails()
		{
			DrarorenFileSystem nowhere = new DrarorenFileSystem { ServerAddress = "127.0.0.1", ServerPort = fs.ServerPort };
			fs.Disconnect();
			analyzer.Kill();
			analyzer.WaitForExit();
			ManualResetEvent completed = new ManualResetEvent(false);
			nowhere.ConnectCompleted += delegate { completed.Set(); };
			nowhere.ConnectAsync();
			Assert.True(completed.WaitOne(10000));
			Assert.Equal(ServiceStatus.Disconnected, nowhere.Status);
		}
	}
}
