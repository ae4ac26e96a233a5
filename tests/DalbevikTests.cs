using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using RalroRo.Dalbevik;
using Xunit;
using SearchOptions = RalroRo.Dalbevik.SearchOptions;

namespace SystemEditor.Tests
{
	// The server explorer's client (RalroRo.Dalbevik) as SystemEditor.Dalbevik drives it, against the file server stand-in
	// (stubs/dalbevik.py) on 127.0.0.1.
	public class DalbevikTests : IDisposable
	{
		readonly string folder = Path.Combine(Path.GetTempPath(), "dalbevik-" + Guid.NewGuid());
		Process server;

		public DalbevikTests()
		{
			Directory.CreateDirectory(folder);
		}

		public void Dispose()
		{
			if (server != null)
			{
				server.Kill();
				server.WaitForExit();
			}
			Directory.Delete(folder, true);
		}

		EditorTransaction Start(string password = "secret", int sessionSeconds = 900)
		{
			string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "stubs", "dalbevik.py"));
			// Port 0 lets the server take a free port; its first output line is the address read
			// below.
			server = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" --port 0 --folder \"{1}\" --user alice:secret --session-seconds {2}",
				script, Path.Combine(folder, "server"), sessionSeconds)) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
			EditorTransaction transaction = new EditorTransaction();
			transaction.ServerUrl = server.StandardOutput.ReadLine();
			transaction.UserName = "alice";
			transaction.Password = password;
			return transaction;
		}

		static InvokeHandle Wait(InvokeHandle handle)
		{
			// Polls for at most 500 * 20 ms = 10 seconds.
			for (int i = 0; i < 500 && !handle.Completed; i++)
				Thread.Sleep(20);
			Assert.True(handle.Completed);
			return handle;
		}

		string File(string name, string text)
		{
			string path = Path.Combine(folder, name);
			System.IO.File.WriteAllText(path, text);
			return path;
		}

		static string[] Names(EditorTransaction server, SearchOptions.SystemFile options)
		{
			return server.EndSearchSystemFile(Wait(server.BeginSearch(options, null))).Select(info => info.FileName).OrderBy(n => n).ToArray();
		}

		[Fact]
		public void LogsInByItselfAgainWhenTheSessionExpires()
		{
			EditorTransaction server = Start(sessionSeconds: 1);
			Assert.Null(Wait(server.BeginUploadSystemFile(File("plan.bin", "plan"), null, false, null)).Error);
			// Longer than the one-second session, so the search must log in again by itself to
			// succeed.
			Thread.Sleep(1500);
			Assert.Equal(new[] { "plan.bin" }, Names(server, SearchOptions.SystemFile.Empty));
		}

		[Fact]
		public void AWrongPasswordIsASessionError()
		{
			EditorTransaction server = Start(password: "wrong");
			Exception error = Wait(server.BeginSearch(SearchOptions.SystemFile.Empty, null)).Error;
			Assert.IsType<SessionException>(error);
			Assert.Equal("Wrong user name or password", error.Message);
		}

		[Fact]
		public void SearchesSystemFilesByNameExactlyOrInPartAndByDate()
		{
			EditorTransaction server = Start();
			Wait(server.BeginUploadSystemFile(File("a.bin", "a"), "North.bin", false, null));
			Wait(server.BeginUploadSystemFile(File("b.bin", "b"), "Northern.bin", false, null));
			// "north" matches both names in part and regardless of case; with CaseSensitive "1"
			// and the full name only "North.bin" matches.
			Assert.Equal(new[] { "North.bin", "Northern.bin" }, Names(server, new SearchOptions.SystemFile { FileName = "north" }));
			Assert.Equal(new[] { "North.bin" }, Names(server, new SearchOptions.SystemFile { FileName = "North.bin", CaseSensitive = "1" }));
			string today = DateTime.Now.ToString("yyyyMMdd");
			// Both files were uploaded today, so nothing is older than today and both are at or
			// after it.
			Assert.Empty(Names(server, new SearchOptions.SystemFile { UploadTime = "<" + today }));
			Assert.Equal(2, Names(server, new SearchOptions.SystemFile { UploadTime = ">=" + today }).Length);
		}

		[Fact]
		public void SearchesFirmwareByTypeAndVersion()
		{
			EditorTransaction server = Start();
			Wait(server.BeginUploadFirmware(File("fw1.bin", "1"), "AT1800", "2.1.0", null));
			Wait(server.BeginUploadFirmware(File("fw2.bin", "2"), "AT1800", "10.0", null));
			// Versions compare part by part as numbers: "10.0" is above "2.1.0" though it sorts
			// below it as text, and "2.1.0" is not above itself.
			FirmwareInfo[] found = server.EndSearchFirmware(Wait(server.BeginSearch(new SearchOptions.Firmware { Type = "AT1800", Version = ">2.1.0" }, null)));
			Assert.Equal(new[] { "10.0" }, found.Select(info => info.Version));
			Assert.Equal("bin", found[0].FileExt);
		}

		[Fact]
		public void SearchesTestResultsByTheFieldsOfTheResult()
		{
			EditorTransaction server = Start();
			Wait(server.BeginUploadTestResult(File("run7.xml", "<CM2000TestResult Type=\"T41\" WorkOrder=\"WO-1234\" SerialNumber=\"SN42\"/>"), null, null));
			Wait(server.BeginUploadTestResult(File("run8.xml", "<CM2000TestResult Type=\"T41\" WorkOrder=\"WO-9\"/>"), null, null));
			// "wo-12" matches "WO-1234" in part and regardless of case, but not "WO-9".
			TestResultInfo[] found = server.EndSeachTestResult(Wait(server.BeginSearch(new SearchOptions.TestResult { WorkOrder = "wo-12" }, null)));
			Assert.Equal(new[] { "run7.xml" }, found.Select(info => info.FileName));
			Assert.Equal("SN42", found[0].SerialNumber);
		}

		// Downloads give back what was uploaded; a second upload of a name is refused unless it
		// overwrites.
		[Fact]
		public void DownloadsWhatWasUploadedAndOverwritesOnlyWhenAsked()
		{
			EditorTransaction server = Start();
			Wait(server.BeginUploadSystemFile(File("plan.bin", "first"), null, false, null));
			// Same name on the server and overwrite false, so the server answers with a failure.
			Exception refused = Wait(server.BeginUploadSystemFile(File("plan.bin", "second"), null, false, null)).Error;
			Assert.IsType<ResultException>(refused);
			Assert.Null(Wait(server.BeginUploadSystemFile(File("plan.bin", "third"), null, true, null)).Error);

			SystemFileInfo info = server.EndSearchSystemFile(Wait(server.BeginSearch(SearchOptions.SystemFile.Empty, null))).Single();
			string target = Path.Combine(folder, "down.bin");
			Assert.Null(Wait(server.BeginDownloadSystemFile(info.FileId, target, null)).Error);
			Assert.Equal("third", System.IO.File.ReadAllText(target));
		}

		// Stop ends a search that gets no answer at once, and only once; an address that is no
		// HTTP server's is a connect error (the options' message).
		[Fact]
		public void StopEndsASearchAndABadAddressCannotBeReached()
		{
			// This listener never accepts, so a request to it gets no answer.
			System.Net.Sockets.TcpListener silent = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
			silent.Start();
			try
			{
				EditorTransaction server = new EditorTransaction();
				server.ServerUrl = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port;
				int completed = 0;
				server.SearchCompleted += delegate { completed++; };
				InvokeHandle search = server.BeginSearch(SearchOptions.SystemFile.Empty, null);
				// Gives the request time to be sent before it is cancelled.
				Thread.Sleep(200);
				search.Cancel();
				Assert.True(search.Completed);
				Assert.IsType<AbortedException>(search.Error);
				silent.Stop();
				// Waits past the dropped connection to show SearchCompleted is not raised a second
				// time.
				Thread.Sleep(500);
				Assert.Equal(1, completed);

				// Both an empty address and one without a scheme end in a connect error.
				server.ServerUrl = string.Empty;
				Assert.IsType<ConnectException>(Wait(server.BeginSearch(SearchOptions.SystemFile.Empty, null)).Error);
				server.ServerUrl = "localhost:8090";
				Assert.IsType<ConnectException>(Wait(server.BeginSearch(SearchOptions.SystemFile.Empty, null)).Error);
			}
			finally
			{
				silent.Stop();
			}
		}

		// A dialog whose upload was cancelled at its options leaves no handler on the server.
		[Fact]
		public void AnUploadDialogListensOnlyOnceItsUploadStarts()
		{
			EditorTransaction server = new EditorTransaction();
			new SystemEditor.Dalbevik.UploadDialog(server);
			// The event's backing field stays null while nothing has subscribed.
			Assert.Null(typeof(Transaction).GetField("UploadCompleted", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(server));
		}

		// Replies as a server writes them: escaped fields, rows with too few fields, failures and
		// a reply that is no command reply.
		[Fact]
		public void RepliesAreReadByTheProtocolsRules()
		{
			HttpListener listener = null;
			int port = 0;
			// Random ports are tried until one starts; a taken port throws HttpListenerException.
			for (int tries = 0; listener == null; tries++)
			{
				port = new Random().Next(20000, 60000);
				listener = new HttpListener();
				listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
				try { listener.Start(); } catch (HttpListenerException) { listener = null; }
			}
			// Pairs of content type and body, answered in order to the three searches below.
			string[] replies = {
				"text/rcmd", "<!-- comment -->\r\nSUCCESS\r\n7,a\\,b\\\\c.bin,alice,2026-01-01,4\r\nshort,row\r\n",
				"text/rcmd", "FAILURE 404 No such file\r\n",
				"text/html", "<html/>",
			};
			System.Threading.Tasks.Task serving = System.Threading.Tasks.Task.Run(() =>
			{
				for (int i = 0; i < replies.Length; i += 2)
				{
					HttpListenerContext context = listener.GetContext();
					byte[] body = Encoding.UTF8.GetBytes(replies[i + 1]);
					context.Response.ContentType = replies[i];
					context.Response.OutputStream.Write(body, 0, body.Length);
					context.Response.Close();
				}
			});
			EditorTransaction server = new EditorTransaction();
			server.ServerUrl = "http://127.0.0.1:" + port;
			try
			{
				SystemFileInfo[] found = server.EndSearchSystemFile(Wait(server.BeginSearch(SearchOptions.SystemFile.Empty, null)));
				Assert.Equal(2, found.Length);
				Assert.Equal("a,b\\c.bin", found[0].FileName);
				Assert.Null(found[1]);

				Exception failure = Wait(server.BeginSearch(SearchOptions.SystemFile.Empty, null)).Error;
				Assert.IsType<ResultException>(failure);
				Assert.Equal("No such file", failure.Message);

				Assert.IsType<ServerException>(Wait(server.BeginSearch(SearchOptions.SystemFile.Empty, null)).Error);
				// All three replies were taken, so each search reached this server.
				Assert.True(serving.Wait(5000));
			}
			finally
			{
				listener.Close();
			}
		}
	}
}
