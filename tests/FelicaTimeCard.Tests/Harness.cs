/*
 * Gives each test a fresh MainForm beside FelicaTimeCard.exe in the output folder, with the data
 * files and the card under the tests' control. The constructor and Dispose delete setting.txt,
 * admin.txt, user.txt, the timecard folder and the card file, so every test starts empty. The
 * assembly attribute keeps tests from running at once, because they share that folder, the card
 * file and the static Util.form. Tests write input files, call Start or RunMain, then drive the
 * form through Call, Click and Get, and wait with Until or Pump, which pump messages so the form's
 * own handlers run.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FelicaSample.Tests
{
	// Runs MainForm as the program does, beside FelicaTimeCard.exe in the test output, with the reader stand-in.
	public abstract class Harness : IDisposable
	{
		public const long CardId = 578437695752307201;	// IDm 01 02 03 04 05 06 07 08
		/// <summary>
		/// PutCard writes this to the card file, and polling then reports it as CardId.
		/// </summary>
		public const string CardHex = "0102030405060708";
		public const long UserId = 42;
		protected static readonly DateTime Day = new DateTime(2020, 1, 15);
		/// <summary>
		/// BaseDirectory with any trailing '/' removed; every file the program and the tests share
		/// is combined from it.
		/// </summary>
		public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
		/// <summary>
		/// While this file exists the reader reports a card on it, and once it is deleted the
		/// reader reports No Card.
		/// </summary>
		static readonly string cardFile = Path.Combine(Path.GetTempPath(), "felica_test_card.txt");
		/// <summary>
		/// Lets reflection reach private and static members, which the tests call and read by name.
		/// </summary>
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		[DllImport("__Internal")]
		static extern int mono_runtime_set_main_args(int argc, string[] argv);

		static Harness()
		{
			// Application.StartupPath is the folder of the command line's program: make it FelicaTimeCard.exe's.
			mono_runtime_set_main_args(1, new string[] { Path.Combine(Dir, "FelicaTimeCard.exe") });
			// Points the reader library at the card file before any form is made.
			Environment.SetEnvironmentVariable("FELICA_STUB_CARD", cardFile);
			// A control refuses a call from a thread other than its own, as on Windows under a debugger.
			Control.CheckForIllegalCrossThreadCalls = true;
		}

		protected MainForm form;

		protected Harness()
		{
			// xUnit builds a new instance for each test, so this clears whatever an earlier test
			// or run left behind.
			RemoveFiles();
			LiftCard();
		}

		public void Dispose()
		{
			// Closing the form writes its files, as DeleteAPerson shows, so it must come before
			// RemoveFiles, which then deletes those files too.
			if(form != null && !form.IsDisposed)
			{
				form.Close();
			}
			LiftCard();
			RemoveFiles();
		}

		protected static void RemoveFiles()
		{
			foreach(string name in new string[] { "setting.txt", "admin.txt", "user.txt" })
			{
				// File.Delete does nothing when the file is missing, while Directory.Delete
				// throws, hence the Exists check below.
				File.Delete(Path.Combine(Dir, name));
			}
			if(Directory.Exists(Path.Combine(Dir, "timecard")))
			{
				Directory.Delete(Path.Combine(Dir, "timecard"), true);
			}
		}

		protected static void WriteFile(string name, params string[] lines)
		{
			// Creates the timecard folder for names such as "timecard/42.txt"; for top-level names
			// the folder already exists.
			Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Dir, name)));
			File.WriteAllLines(Path.Combine(Dir, name), lines);
		}

		protected static string ReadFile(string name)
		{
			return File.ReadAllText(Path.Combine(Dir, name));
		}

		protected static string Line(DateTime date, string inTime, string outTime)
		{
			// Builds a time card line in the format the program loads, e.g. Line(Day, "9:00", "")
			// gives the short date, a tab, "9:00", then a final tab and an empty out field.
			return date.ToShortDateString() + "\t" + inTime + "\t" + outTime;
		}

		protected static string Time(string time)
		{
			// Turns "9:10" into the current culture's short time, the form the program shows, so
			// the asserts hold in any culture.
			return DateTime.Parse(time).ToShortTimeString();
		}

		protected void Start()
		{
			form = new MainForm();
			form.Show();
			// Handles the messages Show queued before the test reads the form.
			Application.DoEvents();
		}

		// Starts with the user Hanako, whose time card holds these lines, as her card touches the reader.
		protected void StartWithTimeCard(params string[] lines)
		{
			WriteFile("user.txt", UserId + "\tHanako\t\t");
			WriteFile("timecard/" + UserId + ".txt", lines);
			Start();
			Call(form, "CheckMatchId", UserId);
		}

		protected static void PutCard()
		{
			File.WriteAllText(cardFile, CardHex + "\n");
		}

		protected static void LiftCard()
		{
			File.Delete(cardFile);
		}

		protected static object Call(object target, string method, params object[] args)
		{
			try
			{
				// The name must match exactly one method: none gives null and a
				// NullReferenceException, several give an AmbiguousMatchException.
				return target.GetType().GetMethod(method, Any).Invoke(target, args);
			}
			catch(TargetInvocationException ex)
			{
				// Rethrows the handler's own exception so Assert.Throws and failure reports see it
				// rather than the reflection wrapper.
				throw ex.InnerException;
			}
		}

		protected void Click(string handler)
		{
			// Handlers get a null sender.
			Call(form, handler, null, EventArgs.Empty);
		}

		protected static T Get<T>(object target, string field)
		{
			// Reads fields only, not properties, so control names are the form's field names.
			return (T)target.GetType().GetField(field, Any).GetValue(target);
		}

		protected string Text(string control)
		{
			return Get<Control>(form, control).Text;
		}

		protected bool Enabled(string control)
		{
			return Get<Control>(form, control).Enabled;
		}

		protected ListView.ListViewItemCollection Rows(string listView)
		{
			return Get<ListView>(form, listView).Items;
		}

		protected ListViewItem Row(DateTime date)
		{
			foreach(ListViewItem lvi in Rows("listViewTimeCard"))
			{
				// Matches the date column against the short date; returns null when the date is
				// not among the listed rows.
				if(lvi.SubItems[0].Text == date.ToShortDateString())
				{
					return lvi;
				}
			}
			return null;
		}

		// Pumps the form's messages until the condition holds, failing after the time out.
		protected static void Until(Func<bool> condition, string what)
		{
			DateTime end = DateTime.Now.AddSeconds(10);
			while(!condition())
			{
				// Fails after 10 seconds; each 20 ms pass lets the form's handlers, including the
				// reader polling, run on this thread.
				Assert.True(DateTime.Now < end, "timed out waiting for " + what);
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		protected static void Pump(int milliseconds)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			// Runs for the whole time whatever happens, for checks that something does not occur.
			while(DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		// Starts the program through Main on its own thread, runs the action on that thread, then presses 終了.
		protected static void RunMain(Action<MainForm> action)
		{
			Exception error = null;
			// Cleared so the wait below sees the form this run creates, not one left by an earlier
			// run.
			Util.form = null;
			Thread thread = new Thread(delegate() { typeof(MainForm).GetMethod("Main", Any).Invoke(null, null); });
			// Windows Forms needs a single-threaded apartment for the message loop that Main runs.
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			DateTime end = DateTime.Now.AddSeconds(20);
			// Waits until the form is set, reports Initialized and has a handle, which Invoke
			// needs.
			while(Util.form == null || !Util.form.Initialized || !Util.form.IsHandleCreated)
			{
				Assert.True(DateTime.Now < end, "the window did not open");
				Thread.Sleep(50);
			}
			MainForm main = Util.form;
			// Runs on the program's own thread, as CheckForIllegalCrossThreadCalls demands. 終了 is
			// pressed even when the action fails, so Main returns and the thread can be joined.
			main.Invoke((MethodInvoker)delegate
			{
				try
				{
					action(main);
				}
				catch(Exception ex)
				{
					error = ex;
				}
				Call(main, "buttonExit_Click", null, EventArgs.Empty);
			});
			Assert.True(thread.Join(20000), "the program did not end after 終了");
			if(error != null)
			{
				// Raised on the test thread, with the program's exception inside.
				throw new Exception("in the running program", error);
			}
		}
	}
}
