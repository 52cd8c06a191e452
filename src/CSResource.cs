/*
 * Converts form measurements from pixels into dialog units, builds text pieces of a resource
 * script, and keeps the table of resource ID names written out as the C/C++ header. CSResID gives
 * each added name a number from a counter chosen by its prefix. Names are keyed by number, so
 * DumpFile lists them in ascending numeric order. DumpFile should run after the last Add, because
 * its closing _APS_NEXT lines show the counters as they stand then.
 */
#region using

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using rcsharp.RES;
using Common;

#endregion

namespace rcsharp
{
	class CSRCFileStream : Common.CSFileStream
	{
		#region		Common
		public enum DLGSCRIPTTYPE
		{
			CONTROL,
			DEFPUSHBUTTON,
			PUSHBUTTON,
			CHECKBOX,
			RADIOBUTTON,
			COMBOBOX,
			LISTBOX,
			LTEXT,
			EDITTEXT,
			SCROLLBAR,
			GROUPBOX,
			UNKOWN,
		}

		public const string CRLF = "\r\n";
		public const string SEPARATE = 
			"/////////////////////////////////////////////////////////////////////////////" + CRLF;

        public static int DLUX( int x, Form form )
        {
			return DLUX(x, form.Font);
        }
        public static int DLUY( int y, Form form )
        {
			return DLUY(y, form.Font);
        }

        /// <summary>
        /// Horizontal dialog units are quarters of the average character width, so x is divided by
        /// a quarter of what CSFont.AveCharWidth reports: with a width of 8, x = 100 gives 100 / 2
        /// = 50, and the cast drops any fraction.
        /// </summary>
        public static int DLUX( int x, System.Drawing.Font font )
        {
			return (int)(x / ((Common.CSFont.AveCharWidth( font ) / 4.0f )));
        }
        /// <summary>
        /// Vertical dialog units are eighths of the font height: a height of 16 makes one unit 2
        /// pixels, so y = 100 gives 50.
        /// </summary>
        public static int DLUY( int y, System.Drawing.Font font  )
        {
			float ave = font.GetHeight() / 8.0f;
			return (int)(y / ave);
        }

		/// <summary>
		/// Adds the offsets of each container between the control and the form, stopping at the
		/// form, so the result is in the form's client coordinates; for a control outside the form
		/// every ancestor is summed.
		/// </summary>
		public static void GetFormRelativePosition(Form form, Control ctrl, out int left, out int top)
		{
			left = ctrl.Left;
			top = ctrl.Top;
			for (Control p = ctrl.Parent; p != null; p = p.Parent )
			{
				if ( p == form )
					break;
				left += p.Left;
				top += p.Top;
			}
		}

		/// <summary>
		/// Text to stand inside a quoted script string: a double quote is doubled, as the script
		/// writes it, and null gives "".
		/// </summary>
		public static string Escape( string text )
		{
			return ( text ?? "" ).Replace( "\"", "\"\"" );
		}

		public static string Separator
		{
			get
			{
				return "/////////////////////////////////////////////////////////////////////////////";
			}
		}

		/// <summary>
		/// Section banner; callers replace NAME with the section title.
		/// </summary>
		public const string RESCOMMENT = SEPARATE
			+ "//" + CRLF
			+ "// NAME" + CRLF
			+ "//" + CRLF
			+ CRLF;
		#endregion

		public CSRCFileStream()
		{
		}

	}

	public class CSResID
	{
		const string CRLF = "\r\n";
		SortedDictionary<int, string> m_ResIDs = new SortedDictionary<int, string>();
		/// <summary>
		/// Next number for each prefix group; Add post-increments them and DumpFile writes their
		/// current values as the next free ones.
		/// </summary>
		int m_IDD = 100;
		int m_IDC = 1000;
		int m_IDM = 6000;
		int m_IDS = 10000;

		public CSResID()
		{
		}

		/// <summary>
		/// Parameters come as dialog, control, string, menu, which differs from the field order
		/// above.
		/// </summary>
		public CSResID(int IDD, int IDC, int IDS, int IDM )
		{
			m_IDD = IDD;
			m_IDC = IDC;
			m_IDS = IDS;
			m_IDM = IDM;
		}

		string HEADER =
			@"//{{NO_DEPENDENCIES}}
" + "// " + Application.ProductName + " generated include file.\r\n";

		public bool DumpFile(string path, string using_rc)
		{
			Sort();

			try
			{
				string buff = "";

				CSFileStream sw = new CSFileStream( path, FileMode.Create );
				sw.Write(HEADER);
				buff = "// Used by " + Path.GetFileName(using_rc) + "\r\n" + "//\r\n";
				sw.Write(buff);
				foreach (  KeyValuePair<int, string> pair in m_ResIDs )
				{
					// 定義名の整列
					buff = "#define " + pair.Value;
					// Pads the define with spaces so values line up at column 40; a name too long
					// to fit gets no padding.
					while ( buff.Length < 40 )
						buff += " ";

					// 値
					buff = buff + pair.Key.ToString();
					buff += CRLF;
					sw.Write(buff);
				}
				buff =
					"#ifndef IDC_STATIC" + CRLF +
					"#define IDC_STATIC              -1" + CRLF +
					"#endif" + CRLF;
				sw.Write(buff);

				// The string counter is not among these values.
				buff = "\r\n\r\n// Next default values for new objects\r\n// " +
					"\r\n#ifdef APSTUDIO_INVOKED\r\n#ifndef APSTUDIO_READONLY_SYMBOLS\r\n" +
					"#define _APS_NEXT_RESOURCE_VALUE        " + m_IDD + "\r\n" +
					"#define _APS_NEXT_COMMAND_VALUE         " + m_IDM + "\r\n" +
					"#define _APS_NEXT_CONTROL_VALUE         " + m_IDC + "\r\n" +
					"#define _APS_NEXT_SYMED_VALUE           " + m_IDD + "\r\n" +
					"#endif" + "\r\n#endif\r\n";
				sw.Write(buff);
			}
			catch (Exception ex)
			{
				CSConsole.Write(ex.ToString());
				return false;
			}
			return true;
		}

		public SortedDictionary<int, string> IDs
		{
			get
			{
				return m_ResIDs;
			}
		}
		public void Sort()
		{
		}

		public void Add(string strID)
		{
			if (null == strID || 0 == strID.Length) return;
			if (m_ResIDs.ContainsValue(strID)) return;	// Already defined.

			// A name equal to a DLGID member name gets no number.
			foreach ( DLGID each in Enum.GetValues(typeof(DLGID)) )
			{
				if ( each.ToString() == strID )
					return;
			}

			// DLG_XXXXが来ることがある
			int id = -1;
			// IDD_, IDR_, IDI_ and IDB_ share one counter, and an unknown prefix falls back to the
			// control counter: with the defaults, adding IDD_MAIN, IDC_FIELD and IDB_LOGO gives
			// 100, 1000 and 101.
			if ( strID.IndexOf( "IDD_" ) == 0  || strID.IndexOf("IDR_") == 0 || strID.IndexOf("IDI_") == 0 || strID.IndexOf("IDB_") == 0 )
			{
				id = m_IDD++;
			}
			else if ( strID.IndexOf( "IDC_" ) == 0 )
			{
				id = m_IDC++;
			}
			else if ( strID.IndexOf( "IDM_" ) == 0 )
			{
				id = m_IDM++;
			}
			else if ( strID.IndexOf( "IDS_" ) == 0 )
			{
				id = m_IDS++;
			}
			else
			{
				id = m_IDC++;
			}

			m_ResIDs.Add( id, strID );
		}

		public static string MakeIDString(string prefix, string name)
		{
			string strC = CSCharctors.StripAlphaNumber( name.ToUpper() );
			// A stripped name already starting with ID, one capital and an underscore is returned
			// as is rather than getting a second prefix, and so is a DLGID member name.
			Regex reg = new Regex("^ID[A-Z]_");
			if ( reg.IsMatch(strC) )
				return strC;
			foreach ( DLGID each in Enum.GetValues(typeof(DLGID)) )
			{
				if ( each.ToString() == strC )
					return strC;
			}
			return prefix + strC;
		}

		private static int CompareIDs(KeyValuePair<int, string> x, KeyValuePair<int, string> y)
		{
			if (x.Key == y.Key) return 0;
			else if (x.Key > y.Key) return 1;
			else return -1;
		}
	}
}
