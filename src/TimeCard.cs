/*
 * Records one clock-in and one clock-out time per calendar day, kept in a hashtable of InOutTime
 * entries keyed by the day's short date string. The string-date overloads parse the date and pass
 * it to the DateTime overloads. The setters create the day's entry on first use and overwrite its
 * time afterwards. A time is stored as a short time string, taken from the date itself when no
 * time string is given.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace FelicaSample
{
	public class InOutTime
	{
		public string date;
		public string inTime;	// shottimestring
		public string outTime;	// shottimestring
		public InOutTime()
		{
			date = null;	
			inTime = null;
			outTime = null;
		}
	}

	public class TimeCard:Object
	{
		User user;
		/// <summary>
		/// Keys come from ToShortDateString under the current culture, so every lookup must format
		/// dates the same way to find an entry.
		/// </summary>
		Hashtable inOutTimesHTable;
		public TimeCard(User user)
		{
			this.user = user;
			inOutTimesHTable = new Hashtable();
		}

		public string GetInTime(string date)
		{
			DateTime dt = DateTime.Parse(date);
			return GetInTime(dt);
		}

		public string GetInTime(DateTime date)
		{
			if(this.inOutTimesHTable.Contains(date.ToShortDateString()) == false)
			{
				return null;
			}
			return ((InOutTime)inOutTimesHTable[date.ToShortDateString()]).inTime;
		}

		public void SetInTime(string date, string inTime)
		{
			DateTime dt = DateTime.Parse(date);
			this.SetInTime(dt, inTime);
		}

		public void SetInTime(DateTime date)
		{
			// The time of day carried by date itself becomes the in time.
			this.SetInTime(date, null);
		}

		public void SetInTime(DateTime date, string inTime)
		{
			InOutTime iote = null;
			if(this.inOutTimesHTable.Contains(date.ToShortDateString()) == false)
			{
				iote = new InOutTime();
				iote.date = date.ToShortDateString();
				this.inOutTimesHTable.Add(iote.date, iote);
			}
			else
			{
				iote = (InOutTime)inOutTimesHTable[date.ToShortDateString()];
			}
			if(inTime == null)
			{
				iote.inTime = date.ToShortTimeString();
			}
			else
			{
				// Only the time portion of the parsed value is kept; a bad string throws out to
				// the caller.
				iote.inTime = DateTime.Parse(inTime).ToShortTimeString();
			}
		}

		public string GetOutTime(string date)
		{
			DateTime dt = DateTime.Parse(date);
			return GetOutTime(dt);
		}

		public string GetOutTime(DateTime date)
		{
			if(this.inOutTimesHTable.Contains(date.ToShortDateString()))
			{
				return ((InOutTime)inOutTimesHTable[date.ToShortDateString()]).outTime;
			}
			return null;
		}

		public void SetOutTime(string date, string outTime)
		{
			DateTime dt = DateTime.Parse(date);
			this.SetOutTime(dt, outTime);
		}

		public void SetOutTime(DateTime date)
		{
			try
			{
				this.SetOutTime(date, null);
			}
			catch(Exception ex)
			{
				Util.PrintMessage(ex.ToString());
			}
		}

		/// <summary>
		/// Unlike SetInTime, a parse failure is caught and its text passed to Util.PrintMessage
		/// instead of being thrown.
		/// </summary>
		public void SetOutTime(DateTime date, string outTime)
		{
			try
			{
				InOutTime iote;
				if(inOutTimesHTable.Contains(date.ToShortDateString()) == false)
				{
					iote = new InOutTime();
					iote.date = date.ToShortDateString();
					inOutTimesHTable.Add(iote.date, iote);
				}
				else
				{
					iote = (InOutTime)inOutTimesHTable[date.ToShortDateString()];
				}
				if(outTime == null)
				{
					iote.outTime = date.ToShortTimeString();
				}
				else
				{
					iote.outTime = DateTime.Parse(outTime).ToShortTimeString();
				}
			}
			catch(Exception ex)
			{
				Util.PrintMessage(ex.ToString());
			}
		}

		public Hashtable GetInOutTimeAll()
		{
			// Returns the live table, so changes made by callers affect this card.
			return inOutTimesHTable;
		}
	}
}
