/*
 * Checks the rules the jobs rest on: how TimeCard keeps one in and out time per day, which lines
 * loading skips, where late emphasis starts, how reader errors are printed, and that PrintMessage
 * does not throw.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace FelicaSample.Tests
{
	// The rules that the jobs rest on.
	public class RuleTests : Harness
	{
		[Fact]
		public void TimeCardKeepsInAndOutPerDay()
		{
			TimeCard card = new TimeCard(new User(1, "", "", ""));
			card.SetInTime(Day.AddHours(9));
			// Times are kept per day and read back as short time strings; a DateTime and its short
			// date string reach the same day, and a day with no time gives null.
			Assert.Equal(Time("9:00"), card.GetInTime(Day.ToShortDateString()));
			Assert.Null(card.GetOutTime(Day));
			Assert.Null(card.GetInTime(Day.AddDays(1)));
			card.SetOutTime(Day.AddHours(18.5));
			Assert.Equal(Time("18:30"), card.GetOutTime(Day.ToShortDateString()));
			Assert.Equal(Time("9:00"), card.GetInTime(Day));

			// Text that is not a time is ignored for the out time but throws FormatException for
			// the in time.
			card.SetOutTime(Day.ToShortDateString(), "not a time");
			Assert.Equal(Time("18:30"), card.GetOutTime(Day));
			Assert.Throws<FormatException>(() => card.SetInTime(Day.ToShortDateString(), "not a time"));
			// Both times of the one day share a single entry.
			Assert.Single(card.GetInOutTimeAll());
		}

		[Fact]
		public void LoadingSkipsLinesShortOfFields()
		{
			// Lines short of fields are skipped: two or three fields in the setting, admin and
			// user files, and two in a time card. The four-field lines and the three-field time
			// card line are read.
			WriteFile("setting.txt", "#Setting", "False\tTrue", "False\tTrue\t8:45\t17:15");
			WriteFile("admin.txt", "7\tshort", "8\tBoss\t\t");
			WriteFile("user.txt", "9\tshort\t", "42\tHanako\t\t");
			WriteFile("timecard/42.txt", "short\t9:00", Line(Day, "9:00", ""));
			Start();
			Assert.Single(Rows("listViewAdmin"));
			Assert.Equal("8", Rows("listViewAdmin")[0].Text);
			Assert.Single(Rows("listViewUser"));
			Assert.Equal(new string[] { "42", "Hanako" }, new string[] { Rows("listViewUser")[0].Text, Rows("listViewUser")[0].SubItems[1].Text });
			Assert.False(Get<CheckBox>(form, "checkBoxMessage").Checked);
			Assert.True(Get<CheckBox>(form, "checkBoxEmphasizeLate").Checked);
			// The loaded in default is shown as written, not normalized.
			Assert.Equal("8:45", Text("textBoxInDefault"));
			TimeCard card = (TimeCard)Get<System.Collections.Hashtable>(form, "cardHolder")[UserId];
			Assert.Equal(Time("9:00"), card.GetInTime(Day));
			Assert.Null(card.GetOutTime(Day));
		}

		[Fact]
		public void OnlyLaterInAndEarlierOutAreEmphasized()
		{
			// Times exactly at the defaults are not emphasized, while one minute later in, or one
			// minute earlier out, is.
			StartWithTimeCard(Line(Day, "9:00", "18:00"), Line(Day.AddDays(1), "9:01", "17:59"));
			Get<CheckBox>(form, "checkBoxEmphasizeLate").Checked = true;
			Get<DateTimePicker>(form, "dateTimePicker").Value = Day;
			Assert.Equal(new string[] { Time("9:00"), Time("18:00") }, new string[] { Row(Day).SubItems[1].Text, Row(Day).SubItems[2].Text });
			Assert.Equal(new string[] { "[" + Time("9:01") + "]", "[" + Time("17:59") + "]" },
				new string[] { Row(Day.AddDays(1)).SubItems[1].Text, Row(Day.AddDays(1)).SubItems[2].Text });
		}

		[Fact]
		public void PrintErrorShowsTheReadersTwoTexts()
		{
			Start();
			Felica felica = Get<Felica>(form, "felica");
			// Before InitLibrary, closing fails and prints the library's error and then the
			// reader/writer's.
			Assert.False(felica.CloseReaderWriter());
			Assert.Contains("Error(1005): ライブラリが初期化されていません", Text("textBoxMessage"));
			Assert.Contains("RW Error(100): エラーは発生していません", Text("textBoxMessage"));
			Assert.True(felica.InitLibrary());
			Assert.Equal(-1, felica.Polling());
			// Polling before the reader is opened returns -1. The newest message sits on top, so
			// the reader/writer line, printed last, comes first.
			Assert.StartsWith("RW Error(100): エラーは発生していません\r\nError(1029): リーダ・ライタがオープンされていません", Text("textBoxMessage"));
		}

		[Fact]
		public void PrintMessageNeverThrows()
		{
			Start();
			// The text is shown as it is, not used as a format string.
			Util.PrintMessage(true, "{0} is not a format");
			Assert.Equal("{0} is not a format", Text("statusBar"));
			form.Close();
			// No form remains, and the call must still return without throwing.
			Util.PrintMessage(true, "after the window is gone");
		}
	}
}
