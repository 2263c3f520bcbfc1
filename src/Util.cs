/*
 * Shared static helpers: message output to the main window or the console, FeliCa error reporting,
 * default-encoding conversion between byte buffers and strings, and aspect-preserving image
 * scaling. The form and felica fields must be set elsewhere before messages reach the window or
 * PrintError runs.
 */
using System;
using System.Drawing;
using System.Text;

namespace FelicaSample
{
	public static class Util
	{
		public static MainForm form = null;
		public static Felica felica = null;

		public static void PrintMessage(string message)
		{
			PrintMessage(false, message);
		}

		public static void PrintMessage(string format, params object[] args)
		{
			PrintMessage(false, format, args);
		}

		public static void PrintMessage(bool status, string format, params object[] args)
		{
			string message = format;
			try
			{
				// With no args the format is used literally, so braces in plain messages cannot
				// make string.Format throw.
				if(args.Length > 0)
				{
					message = string.Format(format, args);
				}
				if(form != null && form.Initialized && form.IsHandleCreated && !form.IsDisposed && !form.Disposing)
				{
					if(form.MessageEnabled)
					{
						form.SetMessage(message);
					}
					if(status)
					{
						form.SetStatusBar(message);
					}
					// Returning here keeps the message off the console; any exception or unready
					// window falls through to Console.WriteLine.
					return;
				}
			}
			catch(Exception){}
			Console.WriteLine(message);
		}

		public static void PrintError()
		{
			int errorType = 0;
			int rwErrorType = 0;
			felica.GetLastErrorTypes(ref errorType, ref rwErrorType);
			PrintMessage("Error({0}): {1}", errorType, FelicaErrors.GetFelicaErrorMessage(errorType));
			PrintMessage("RW Error({0}): {1}", rwErrorType, FelicaRWErrors.GetFelicaRwErrorMessage(rwErrorType));
		}

		public static string ConvertBytesToStr(byte[] bytes, int length)
		{
			int count = Array.IndexOf(bytes, (byte)0, 0, length);
			if(count < 0)
			{
				count = length;
			}
			return Encoding.Default.GetString(bytes, 0, count);
		}

		public static byte[] ConvertStrToBytes(string str)
		{
			return Encoding.Default.GetBytes(str);
		}

		public static Bitmap ResizeImage(Image image, Size size)
		{
			// The smaller ratio keeps the aspect within size: 400x200 into 100x100 gives scale
			// 0.25 and a 100x50 bitmap.
			double scale = Math.Min((double)size.Width / image.Width, (double)size.Height / image.Height);
			int width = Math.Max(1, (int)(image.Width * scale));
			int height = Math.Max(1, (int)(image.Height * scale));
			return new Bitmap(image, width, height);
		}
	}
}
