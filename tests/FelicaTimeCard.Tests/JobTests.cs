/*
 * Drives each job of the time card program end to end: using the reader, registering, editing and
 * deleting people, clocking in and out, admin mode, browsing, emphasis of late times, messages,
 * and keeping data across runs. Most tests build the form with Start and act through its private
 * handlers, while StartOpensTheTimeCard and KeepTheData go through Main with RunMain. Card touches
 * come from PutCard and LiftCard, and Until pumps messages until the polling reacts. Dialogs that
 * block a handler are answered in advance with WhenOpen, whose timer fires inside the dialog's own
 * message loop.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace FelicaSample.Tests
{
	// One test for each use of the program.
	public class JobTests : Harness
	{
		void Register(string handler, long id)
		{
			// Sets the ID as if the reader had just read it, then presses the register button
			// through its handler.
			form.SetCurrentId(id);
			Click(handler);
		}

		void Select(string listView, int index)
		{
			// Shows the list's tab first: 1 for listViewAdmin, 2 for any other name.
			Get<TabControl>(form, "tabControl").SelectedIndex = listView == "listViewAdmin" ? 1 : 2;
			Rows(listView)[index].Selected = true;
		}

		// Runs the action on the next window that opens and matches, from inside the loop that shows it.
		static void WhenOpen(Predicate<Form> match, Action<Form> action)
		{
			// A Windows Forms timer ticks on the UI thread from any running message loop,
			// including that of a modal dialog which is blocking the caller.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach(Form open in Application.OpenForms)
				{
					if(match(open) && open.Visible)
					{
						// Disposed before the action runs, so a tick during a nested loop that the
						// action starts cannot run it twice. If no window ever matches, the timer
						// keeps ticking.
						timer.Dispose();
						action(open);
						return;
					}
				}
			};
			timer.Start();
		}

		// Answers the next UserForm: looks into the image folder, fills name, image file and URL, presses OK or キャンセル.
		static void AnswerDialog(string name, string image, string url, string button)
		{
			// Must be set up before the double-click, because that handler does not return until
			// the dialog closes.
			WhenOpen(open => open is UserForm, delegate(Form dialog)
			{
				Assert.Equal(CardId.ToString(), Get<TextBox>(dialog, "textBoxId").Text);
				// Closes the next other window to open, the one the image-file button shows, so
				// PerformClick returns.
				WhenOpen(open => !(open is UserForm || open is MainForm), open => open.Close());
				Get<Button>(dialog, "buttonImageFile").PerformClick();
				// Backslashes are replaced so the check holds whichever separator the dialog's
				// path uses.
				Assert.Equal(Path.Combine(Dir, "image"), Get<OpenFileDialog>(dialog, "openFileDialog").InitialDirectory.Replace('\\', '/'));
				Get<TextBox>(dialog, "textBoxName").Text = name;
				Get<TextBox>(dialog, "textBoxImageFile").Text = image;
				Get<TextBox>(dialog, "textBoxUrl").Text = url;
				Get<Button>(dialog, button).PerformClick();
			});
		}

		[Fact]
		public void StartOpensTheTimeCard()
		{
			RunMain(delegate(MainForm main)
			{
				Assert.Equal("Felica Timecard", main.Text);
				TabControl tabs = Get<TabControl>(main, "tabControl");
				Assert.Equal(new string[] { "タイムカード", "管理(メイン)", "管理(ユーザ)", "デバッグ" },
					new string[] { tabs.TabPages[0].Text, tabs.TabPages[1].Text, tabs.TabPages[2].Text, tabs.TabPages[3].Text });
				Assert.Equal(0, tabs.SelectedIndex);
				ListView list = Get<ListView>(main, "listViewTimeCard");
				// Twelve rows run from five days before the selected date to six after. Index 0 is
				// today minus 5, index 5 is today in light blue, and index 11 is today plus 6.
				Assert.Equal(12, list.Items.Count);
				Assert.Equal(DateTime.Today.AddDays(-5).ToShortDateString(), list.Items[0].Text);
				Assert.Equal(DateTime.Today.ToShortDateString(), list.Items[5].Text);
				Assert.Equal(Color.LightBlue, list.Items[5].BackColor);
				Assert.NotEqual(Color.LightBlue, list.Items[6].BackColor);
				Assert.Equal("Felicaカードを置いてください．", Get<TextBox>(main, "textBoxCardName").Text);
			});
		}

		[Fact]
		public void StartReadingOpensTheReader()
		{
			Start();
			Click("buttonOpen_Click");
			string messages = Text("textBoxMessage");
			Assert.Contains("ライブラリを初期化しました．", messages);
			Assert.Contains("Version: felica_for_vb stand-in", messages);
			Assert.Contains("Copyright: felica_for_vb stand-in", messages);
			Assert.Contains("Pasoriと接続しました.", messages);
			Assert.Equal("FirmWare Version: 1.0", Text("statusBar"));
			Assert.False(Enabled("buttonOpen"));
			Assert.True(Enabled("buttonClose"));
			PutCard();
			// The card only shows up once polling runs, hence Until rather than an immediate
			// check.
			Until(() => form.GetCurrentId() == CardId, "the polling to find the card");
		}

		[Fact]
		public void StopReadingClosesTheReader()
		{
			Start();
			Click("buttonOpen_Click");
			Click("buttonClose_Click");
			Assert.Equal("Pasoriとの接続を閉じました", Text("statusBar"));
			Assert.True(Enabled("buttonOpen"));
			Assert.False(Enabled("buttonClose"));
			PutCard();
			// Gives polling 1.5 seconds to act; the ID must stay 0, the value that means no card.
			Pump(1500);
			Assert.Equal(0, form.GetCurrentId());
		}

		[Fact]
		public void CardSeenAndLifted()
		{
			Start();
			Click("buttonOpen_Click");
			PutCard();
			// The card's ID fills both the admin and the user ID boxes and enables both register
			// buttons.
			Until(() => Text("textBoxAdminId") == CardId.ToString(), "the card's ID");
			Assert.Equal(CardId.ToString(), Text("textBoxUserId"));
			Assert.True(Enabled("buttonRegister"));
			Assert.True(Enabled("buttonRegisterUser"));
			LiftCard();
			Until(() => Text("statusBar") == "No Card", "No Card");
			// The reader's error text can arrive after the status line, so it is awaited
			// separately.
			Until(() => Text("textBoxMessage").Contains("カードを補足することが出来ませんでした"), "the reader's error text");
			Assert.Equal("No Card", Text("textBoxUserId"));
			Assert.Equal("No Card", Text("textBoxAdminId"));
			Assert.Contains("ポーリングに失敗しました", Text("textBoxMessage"));
			Assert.False(Enabled("buttonRegister"));
			Assert.False(Enabled("buttonRegisterUser"));
		}

		[Fact]
		public void RegisterAdminAndUserOnce()
		{
			Start();
			// Runs the same checks on the admin list and on the user list; each pair names a
			// handler and its list.
			foreach(string[] pair in new string[][] { new string[] { "buttonRegisterAdmin_Click", "listViewAdmin" }, new string[] { "buttonRegisterUser_Click", "listViewUser" } })
			{
				Register(pair[0], CardId);
				Assert.Equal("IDを登録しました．", Text("statusBar"));
				Assert.Single(Rows(pair[1]));
				Assert.Equal(CardId.ToString(), Rows(pair[1])[0].Text);
				// A second registration of the same ID is refused and still leaves one row.
				Register(pair[0], CardId);
				Assert.Equal("Error: IDは既に登録済みです．", Text("statusBar"));
				Assert.Single(Rows(pair[1]));
			}
		}

		[Fact]
		public void EditAPerson()
		{
			Start();
			Register("buttonRegisterUser_Click", CardId);
			Register("buttonRegisterAdmin_Click", CardId);
			Select("listViewUser", 0);
			// Answered in advance, since the double-click handler waits on the dialog.
			AnswerDialog("Hanako", "/img/hanako.jpg", "http://example.com/", "buttonOK");
			Click("listViewUser_DoubleClick");
			Assert.Equal("Hanako", Rows("listViewUser")[0].SubItems[1].Text);
			// userHolder is keyed by the boxed long ID, and this same User object is checked again
			// after キャンセル.
			User user = (User)Get<System.Collections.Hashtable>(form, "userHolder")[CardId];
			Assert.Equal(new string[] { "Hanako", "/img/hanako.jpg", "http://example.com/" }, new string[] { user.name, user.imageFile, user.url });

			// キャンセル leaves both the row and the User object unchanged.
			AnswerDialog("Changed", "", "", "buttonCancel");
			Click("listViewUser_DoubleClick");
			Assert.Equal("Hanako", Rows("listViewUser")[0].SubItems[1].Text);
			Assert.Equal(new string[] { "Hanako", "/img/hanako.jpg", "http://example.com/" }, new string[] { user.name, user.imageFile, user.url });

			Select("listViewAdmin", 0);
			AnswerDialog("Boss", "", "", "buttonOK");
			Click("listViewAdmin_DoubleClick");
			Assert.Equal("Boss", Rows("listViewAdmin")[0].SubItems[1].Text);
		}

		[Fact]
		public void DeleteAPerson()
		{
			WriteFile("user.txt", CardId + "\tHanako\t\t", UserId + "\tTaro\t\t");
			WriteFile("admin.txt", CardId + "\tBoss\t\t");
			Start();
			// Rows come in no fixed order, so the test finds the row holding CardId.
			int index = Rows("listViewUser")[0].Text == CardId.ToString() ? 0 : 1;
			Select("listViewUser", index);
			Call(form, "listViewUser_KeyDown", null, new KeyEventArgs(Keys.Delete));
			Assert.Single(Rows("listViewUser"));
			Assert.Equal(UserId.ToString(), Rows("listViewUser")[0].Text);
			Select("listViewAdmin", 0);
			Call(form, "listViewAdmin_KeyDown", null, new KeyEventArgs(Keys.Delete));
			Assert.Empty(Rows("listViewAdmin"));
			// Closing writes the lists back; admin.txt ends up empty once its only person is gone.
			form.Close();
			Assert.DoesNotContain("Hanako", ReadFile("user.txt"));
			Assert.Contains("Taro", ReadFile("user.txt"));
			Assert.Equal("", ReadFile("admin.txt"));
		}

		[Fact]
		public void ClockInAndOut()
		{
			WriteFile("user.txt", CardId + "\tHanako\t\t");
			Start();
			// Starts on the user tab to show that a touch brings back the time card tab.
			Get<TabControl>(form, "tabControl").SelectedIndex = 2;
			Click("buttonOpen_Click");
			PutCard();
			Until(() => Text("statusBar").StartsWith("出社登録:" + DateTime.Today.ToShortDateString()), "出社登録");
			Assert.Equal(0, Get<TabControl>(form, "tabControl").SelectedIndex);
			Assert.Equal("Hanako", Text("textBoxCardName"));
			Assert.NotNull(Get<PictureBox>(form, "pictureBoxImage").Image);
			// The first touch today fills the in time only.
			Assert.NotEqual("", Row(DateTime.Today).SubItems[1].Text);
			Assert.Equal("", Row(DateTime.Today).SubItems[2].Text);

			LiftCard();
			// Waiting for No Card makes the next PutCard a new touch rather than the same card
			// still lying on the reader.
			Until(() => Text("statusBar") == "No Card", "No Card");
			PutCard();
			Until(() => Text("statusBar").StartsWith("退社登録:" + DateTime.Today.ToShortDateString()), "退社登録");
			Assert.NotEqual("", Row(DateTime.Today).SubItems[2].Text);

			LiftCard();
			Until(() => Text("statusBar") == "No Card", "No Card");
			PutCard();
			// Once both in and out are set, a further touch today is refused.
			Until(() => Text("statusBar") == "今日のデータは既に登録されています．", "the third touch");
		}

		[Fact]
		public void AdminCardTogglesAdminMode()
		{
			DateTime yesterday = DateTime.Today.AddDays(-1);
			WriteFile("admin.txt", CardId + "\tBoss\t\t");
			WriteFile("user.txt", UserId + "\tHanako\t\t");
			WriteFile("timecard/" + UserId + ".txt", Line(yesterday, "9:10", "18:20"));
			Start();
			TabControl tabs = Get<TabControl>(form, "tabControl");
			Click("buttonOpen_Click");
			PutCard();
			// An admin card blanks the texts of the three management tabs.
			Until(() => Text("tabPageAdmin") == "", "admin mode");
			Assert.Equal("", Text("tabPageUser"));
			Assert.Equal("", Text("tabPageOption"));
			Assert.Equal(0, tabs.SelectedIndex);
			tabs.SelectedIndex = 1;
			// While admin mode is on, choosing another tab is undone.
			Assert.Equal(0, tabs.SelectedIndex);
			Assert.Equal("Boss", Text("textBoxCardName"));
			ComboBox users = Get<ComboBox>(form, "comboBoxSelectUser");
			Assert.True(users.Enabled);
			// The combo box lists user names, here the one user in user.txt, and yesterday's times
			// from that user's time card appear in the list.
			Assert.Equal(new object[] { "Hanako" }, new System.Collections.ArrayList(users.Items).ToArray());
			Assert.Equal(Time("9:10"), Row(yesterday).SubItems[1].Text);
			Assert.Equal(Time("18:20"), Row(yesterday).SubItems[2].Text);

			LiftCard();
			// Waiting for ID 0 makes the next PutCard a fresh touch, which switches admin mode
			// off.
			Until(() => form.GetCurrentId() == 0, "the card lifted");
			PutCard();
			Until(() => Text("tabPageAdmin") == "管理(メイン)", "admin mode off");
			Assert.Equal("管理(ユーザ)", Text("tabPageUser"));
			Assert.Equal("デバッグ", Text("tabPageOption"));
			tabs.SelectedIndex = 2;
			Assert.Equal(2, tabs.SelectedIndex);
		}

		[Fact]
		public void BrowseByDate()
		{
			StartWithTimeCard(Line(Day, "9:05", "18:10"), Line(Day.AddDays(6), "8:00", "17:00"));
			// The rows now run from Day minus 5 to Day plus 6. The entry for Day plus 6 is the
			// last row, and Day plus 1, which has no entry, shows empty times.
			Get<DateTimePicker>(form, "dateTimePicker").Value = Day;
			Assert.Equal(12, Rows("listViewTimeCard").Count);
			Assert.Equal(Day.AddDays(-5).ToShortDateString(), Rows("listViewTimeCard")[0].Text);
			Assert.Equal(Color.LightBlue, Row(Day).BackColor);
			Assert.Equal(Time("9:05"), Row(Day).SubItems[1].Text);
			Assert.Equal(Time("18:10"), Row(Day).SubItems[2].Text);
			Assert.Equal(Time("17:00"), Row(Day.AddDays(6)).SubItems[2].Text);
			Assert.Equal("", Row(Day.AddDays(1)).SubItems[1].Text);
		}

		[Fact]
		public void LateAndEarlyInRed()
		{
			StartWithTimeCard(Line(Day, "9:30", "17:00"), Line(Day.AddDays(1), "8:50", "18:30"));
			// The default time boxes are enabled only while emphasis is ticked.
			Assert.False(Enabled("textBoxInDefault"));
			Get<CheckBox>(form, "checkBoxEmphasizeLate").Checked = true;
			Assert.True(Enabled("textBoxInDefault"));
			Assert.True(Enabled("textBoxOutDefault"));
			Get<TextBox>(form, "textBoxInDefault").Text = "9:15";
			// Leave checks the text, keeps a valid time and shows it normalized in the status bar.
			Click("textBoxInDefault_Leave");
			Assert.Equal("基準出社時間:" + Time("9:15"), Text("statusBar"));
			Get<TextBox>(form, "textBoxOutDefault").Text = "late";
			Click("textBoxOutDefault_Leave");
			// Text that is not a time is refused with DateTime.Parse's own message, taken from
			// GetParseError so the check holds in any language.
			Assert.Equal(GetParseError("late").Message, Text("statusBar"));

			Get<DateTimePicker>(form, "dateTimePicker").Value = Day;
			ListViewItem late = Row(Day);
			// 9:30 is later than the 9:15 default, so it is bracketed and red. 17:00 is still
			// earlier than the out default that stayed in force after "late" was refused, while
			// 18:30 is not.
			Assert.Equal("[" + Time("9:30") + "]", late.SubItems[1].Text);
			Assert.Equal(Color.Red, late.SubItems[1].ForeColor);
			Assert.Equal("[" + Time("17:00") + "]", late.SubItems[2].Text);
			Assert.Equal(Color.Red, late.SubItems[2].ForeColor);
			ListViewItem onTime = Row(Day.AddDays(1));
			Assert.Equal(Time("8:50"), onTime.SubItems[1].Text);
			Assert.Equal(Time("18:30"), onTime.SubItems[2].Text);
			Assert.NotEqual(Color.Red, onTime.SubItems[2].ForeColor);

			Get<CheckBox>(form, "checkBoxEmphasizeLate").Checked = false;
			Assert.False(Enabled("textBoxInDefault"));
			Assert.False(Enabled("textBoxOutDefault"));
		}

		static Exception GetParseError(string text)
		{
			try
			{
				DateTime.Parse(text);
			}
			catch(Exception ex)
			{
				return ex;
			}
			return null;
		}

		[Fact]
		public void MessagesWhileTicked()
		{
			Start();
			Get<CheckBox>(form, "checkBoxMessage").Checked = true;
			Register("buttonRegisterUser_Click", CardId);
			Register("buttonRegisterUser_Click", CardId);
			// While ticked, each message goes on top of the box, newest first, separated by CRLF;
			// the status bar shows only the latest.
			Assert.StartsWith("Error: IDは既に登録済みです．\r\nIDを登録しました．", Text("textBoxMessage"));
			Assert.Equal("Error: IDは既に登録済みです．", Text("statusBar"));
			string shown = Text("textBoxMessage");
			Get<CheckBox>(form, "checkBoxMessage").Checked = false;
			// With the box unticked, a new registration leaves the message box as it was.
			Register("buttonRegisterUser_Click", UserId);
			Assert.Equal(shown, Text("textBoxMessage"));
		}

		[Fact]
		public void KeepTheData()
		{
			RunMain(delegate(MainForm main)
			{
				// The first run registers both kinds of person, clocks the user in and changes the
				// settings; 終了 in RunMain then saves them.
				main.SetCurrentId(CardId);
				Call(main, "buttonRegisterAdmin_Click", null, EventArgs.Empty);
				main.SetCurrentId(UserId);
				Call(main, "buttonRegisterUser_Click", null, EventArgs.Empty);
				Call(main, "CheckMatchId", UserId);
				Get<CheckBox>(main, "checkBoxMessage").Checked = false;
				Get<CheckBox>(main, "checkBoxEmphasizeLate").Checked = true;
				Get<TextBox>(main, "textBoxInDefault").Text = "8:30";
				Call(main, "textBoxInDefault_Leave", null, EventArgs.Empty);
			});
			// They are looked for in Dir, where the Harness static constructor places the program.
			foreach(string name in new string[] { "setting.txt", "admin.txt", "user.txt", "timecard/" + UserId + ".txt" })
			{
				Assert.True(File.Exists(Path.Combine(Dir, name)), name + " beside the program");
			}
			RunMain(delegate(MainForm main)
			{
				// The second run starts from the saved files alone, and the lists, check boxes, in
				// default and today's in time all come back.
				Assert.Equal(CardId.ToString(), Get<ListView>(main, "listViewAdmin").Items[0].Text);
				Assert.Equal(UserId.ToString(), Get<ListView>(main, "listViewUser").Items[0].Text);
				Assert.False(Get<CheckBox>(main, "checkBoxMessage").Checked);
				Assert.True(Get<CheckBox>(main, "checkBoxEmphasizeLate").Checked);
				// The in default was normalized on Leave before it was saved, so it comes back in
				// short time form.
				Assert.Equal(Time("8:30"), Get<TextBox>(main, "textBoxInDefault").Text);
				TimeCard card = (TimeCard)Get<System.Collections.Hashtable>(main, "cardHolder")[UserId];
				Assert.NotNull(card.GetInTime(DateTime.Today));
			});
		}
	}
}
