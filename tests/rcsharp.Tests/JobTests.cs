/*
 * The Converted fixture converts SampleForms.dll once, into a new temp directory and under the
 * de-DE culture, then reads the .rc and the header back. JobTests shares that one result and
 * checks its text with substring and regex matches. Other tests run the built rcsharp.exe under
 * mono with command-line options and read what it wrote. Test parallelization is turned off for
 * the whole assembly.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using rcsharp;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace rcsharp.Tests
{
	/// <summary>
	/// Converts the sample assembly once, as the program does for one input file, on a locale
	/// whose decimal separator is a comma.
	/// </summary>
	public class Converted
	{
		/// <summary>
		/// SampleForms.dll and rcsharp.exe are both expected in the test binaries directory.
		/// </summary>
		public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
		public static readonly string Sample = Path.Combine( Bin, "SampleForms.dll" );
		/// <summary>
		/// NewDir only builds a unique path, so the constructor has to create this directory before
		/// Convert writes into it.
		/// </summary>
		public readonly string Dir = NewDir();
		public readonly string Rc, Header;

		public Converted()
		{
			Directory.CreateDirectory( Dir );
			// In de-DE the decimal separator is a comma, and the FONT pattern in the dialog test
			// accepts only a point. The culture is restored in finally, so a failing Convert does
			// not leave de-DE on the thread.
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo( "de-DE" );
			try
			{
				// If this assertion fails, the fixture cannot be built, and every test in JobTests
				// fails with it.
				Assert.True( new Form2Res().Convert( Sample, new CSResID(), Dir, null ) );
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
			// With no -rh option, the header is expected as the assembly name plus _resource.h.
			Rc = Read( Path.Combine( Dir, "SampleForms.rc" ) );
			Header = Read( Path.Combine( Dir, "SampleForms_resource.h" ) );
		}

		public static string NewDir()
		{
			return Path.Combine( Path.GetTempPath(), "rcsharp-" + Guid.NewGuid().ToString( "N" ) );
		}

		public static string Read( string path )
		{
			// Reads back with code page 932, the same encoding CSFileStream writes with, so
			// non-ASCII text compares correctly.
			return Encoding.GetEncoding( 932 ).GetString( File.ReadAllBytes( path ) );
		}

		/// <summary>Runs the built rcsharp.exe and returns what it printed.</summary>
		public static string Run( string args )
		{
			// The exe path is quoted so a directory containing spaces stays one argument. The
			// arguments are appended as they are.
			ProcessStartInfo psi = new ProcessStartInfo( "mono", "\"" + Path.Combine( Bin, "rcsharp.exe" ) + "\" " + args );
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			using ( Process p = Process.Start( psi ) )
			{
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				// Any nonzero exit fails the test, even for the run with no input.
				Assert.Equal( 0, p.ExitCode );
				return output;
			}
		}

		public static int Defined( string header, string id )
		{
			// The pattern needs a space after the ID, so a longer name that starts with it does
			// not match. For example, "#define IDD_MAINFORM   100" gives 100. When nothing
			// matches, the group is empty and int.Parse throws, which fails the test.
			return int.Parse( Regex.Match( header, "#define " + id + " +(-?\\d+)" ).Groups[1].Value );
		}
	}

	public class JobTests : IClassFixture<Converted>
	{
		readonly Converted c;

		public JobTests( Converted converted )
		{
			c = converted;
		}

		[Fact]
		public void NoInputPrintsTheOptions()
		{
			// With no arguments, the program is expected to print its usage text.
			string output = Converted.Run( "" );
			Assert.Contains( "-o<output_directory>", output );
			Assert.Contains( "-idm<number>", output );
		}

		[Fact]
		public void EachFormBecomesADialogWithItsControls()
		{
			Assert.Contains( "IDD_OPTIONSFORM DIALOGEX 0, 0, ", c.Rc );
			// This pins the order of the dialog header lines: size, STYLE with WS_CAPTION,
			// CAPTION, MENU, then FONT with a point-separated size.
			Assert.Matches( "IDD_MAINFORM DIALOGEX 0, 0, \\d+, \\d+\r\nSTYLE .*WS_CAPTION.*\r\nCAPTION \"Main\"\r\nMENU IDR_MENUSTRIP1\r\nFONT \\d+(\\.\\d+)?, \"", c.Rc );
			string[] lines = {
				"DEFPUSHBUTTON   \"OK\", IDC_OKBUTTON, ", "PUSHBUTTON      \"Close\", IDOK, ",
				"CHECKBOX        \"Check\", IDC_CHECKBOX1, ", "RADIOBUTTON     \"Radio\", IDC_RADIOBUTTON1, ",
				"COMBOBOX        IDC_COMBOBOX1, ", "LISTBOX         IDC_LISTBOX1, ", "LTEXT           \"Name\", IDC_LABEL1, ",
				"LTEXT           \"<a>Link</a>\", IDC_LINKLABEL1, ", "EDITTEXT        IDC_TEXTBOX1, ",
				"IDC_RICHTEXTBOX1, \"RichEdit20A\", ", "SCROLLBAR       IDC_HSCROLLBAR1, ", "GROUPBOX        \"Group\", IDC_GROUPBOX1, ",
				"IDC_PROGRESSBAR1, \"msctls_progress32\", ", "IDC_LISTVIEW1, \"SysListView32\", ", "IDC_TREEVIEW1, \"SysTreeView32\", ",
				"IDC_TABCONTROL1, \"SysTabControl32\", ", "CONTROL         IDB_LOGO, IDC_PICTUREBOX1, \"Static\", SS_BITMAP",
				"IDC_TRACKBAR1, \"msctls_trackbar32\", ", "IDC_DATETIMEPICKER1, \"SysDateTimePick32\", ",
				"IDC_MONTHCALENDAR1, \"SysMonthCal32\", ", "IDC_PANEL1, \"Static\", " };
			// Each entry is the start of a control line, padding included, so a change in column
			// width breaks these matches.
			foreach ( string line in lines )
				Assert.Contains( line, c.Rc );
			// the check box lies inside the group box: it is placed relative to the form
			Match group = Regex.Match( c.Rc, "IDC_GROUPBOX1, (\\d+),(\\d+)," );
			// The captures are the x and y that follow the ID.
			Match check = Regex.Match( c.Rc, "IDC_CHECKBOX1, (\\d+),(\\d+)," );
			// Had the check box kept its offset (20, 24) inside the group, its x would come out
			// smaller than the group's.
			Assert.True( int.Parse( check.Groups[1].Value ) > int.Parse( group.Groups[1].Value ) );
			Assert.True( int.Parse( check.Groups[2].Value ) > int.Parse( group.Groups[2].Value ) );
			// the label's larger font does not change its dialog units: they go by the dialog font
			Assert.Equal( Regex.Match( c.Rc, "IDC_RADIOBUTTON1, (\\d+),\\d+,(\\d+)," ).Result( "$1 $2" ),
				Regex.Match( c.Rc, "IDC_LABEL1, (\\d+),\\d+,(\\d+)," ).Result( "$1 $2" ) );
		}

		[Fact]
		public void MenuStripsBecomeMenus()
		{
			// The items must keep their menu order, and the shortcut text follows a tab after the
			// caption.
			Assert.Contains( "IDR_MENUSTRIP1 MENU\r\nBEGIN\r\n    POPUP \"&File\"\r\n    BEGIN\r\n"
				+ "        MENUITEM \"&Open\\tCtrl+O\",    IDM_OPENMENUITEM\r\n"
				+ "        MENUITEM \"Save &As\\tCtrl+Shift+1\",    IDM_SAVEASMENUITEM\r\n"
				+ "        MENUITEM SEPARATOR\r\n"
				+ "        MENUITEM \"&Refresh\\tF5\",    IDM_REFRESHMENUITEM\r\n    END\r\n", c.Rc );
			// The context menu becomes its own menu resource, and its single popup takes the
			// strip's Name as its caption.
			Assert.Contains( "IDR_CONTEXTMENUSTRIP1 MENU\r\nBEGIN\r\n    POPUP \"contextMenuStrip1\"\r\n", c.Rc );
			Assert.Contains( "MENUITEM \"&Copy\\tCtrl+C\",    IDM_COPYMENUITEM", c.Rc );
		}

		[Fact]
		public void ShortcutKeysBecomeOneAcceleratorTable()
		{
			// The accelerator section heading is matched as text decoded from code page 932.
			Assert.Contains( "// アクセラレータ\r\n", c.Rc );
			// The table is named IDC_ plus the upper-case assembly name. Letters and digits are
			// quoted characters, while function keys use VK_ names.
			Assert.Contains( "IDC_SAMPLEFORMS ACCELERATORS\r\nBEGIN\r\n"
				+ "    \"O\"      ,IDM_OPENMENUITEM, VIRTKEY, CONTROL\r\n"
				+ "    \"1\"      ,IDM_SAVEASMENUITEM, VIRTKEY, CONTROL, SHIFT\r\n"
				+ "    VK_F5    ,IDM_REFRESHMENUITEM, VIRTKEY\r\n", c.Rc );
			// a bare letter is the key, not the shifted character
			Assert.Contains( "    \"N\"      ,IDM_NEXTMENUITEM, VIRTKEY\r\n", c.Rc );
		}

		[Fact]
		public void MenusOfTheSameNameKeepEveryFormAndOneMenu()
		{
			// Both forms have a field named menuStrip1, so two dialogs refer to one
			// IDR_MENUSTRIP1, and its MENU block must appear only once.
			Assert.Equal( 2, Regex.Matches( c.Rc, "\r\nMENU IDR_MENUSTRIP1\r\n" ).Count );
			Assert.Single( Regex.Matches( c.Rc, "\r\nIDR_MENUSTRIP1 MENU\r\n" ) );
			Assert.Contains( "IDC_SAMPLEFORMS ACCELERATORS", c.Rc );
		}

		[Fact]
		public void AShortcutOnTwoItemsIsWrittenOnce()
		{
			// Ctrl+C sits on both editCopyMenuItem and copyMenuItem, yet only one accelerator line
			// may carry it.
			Assert.Single( Regex.Matches( c.Rc, "\"C\" +,IDM_\\w+, VIRTKEY, CONTROL\r\n" ) );
			// the shortcut after the repeated one is still there
			Assert.Contains( "VK_DELETE ,IDM_DELETEMENUITEM, VIRTKEY\r\n", c.Rc );
		}

		[Fact]
		public void UpDownControlsBecomeAnEditAndAnUpDownLine()
		{
			// Each up-down control is expected to split into an edit with an _EDIT ID and an
			// msctls_updown32 control with empty text.
			foreach ( string name in new[] { "IDC_NUMERICUPDOWN1", "IDC_DOMAINUPDOWN1" } )
			{
				Assert.Contains( "EDITTEXT        " + name + "_EDIT, ", c.Rc );
				Assert.Contains( "CONTROL         \"\", " + name + ", \"msctls_updown32\", ", c.Rc );
			}
		}

		[Fact]
		public void ProjectResourcesAreWrittenAndSaved()
		{
			// Each section starts with its heading comment, and files are named after the resource
			// property. So AppIcon is saved as AppIcon.ico, not under the manifest name App.ico.
			Assert.Contains( "// Bitmap\r\n//\r\n\r\nIDB_LOGO BITMAP \"Logo.bmp\"\r\n", c.Rc );
			Assert.Contains( "// Icon\r\n//\r\n\r\nIDI_APPICON ICON \"AppIcon.ico\"\r\n", c.Rc );
			Assert.Contains( "// String Table\r\n//\r\n\r\nSTRINGTABLE\r\nBEGIN\r\n", c.Rc );
			Assert.Contains( "    IDS_GREETING \"Hello\"\r\n", c.Rc );
			Assert.Contains( "    IDS_FAREWELL \"Good bye\"\r\n", c.Rc );
			using ( System.Drawing.Bitmap bmp = new System.Drawing.Bitmap( Path.Combine( c.Dir, "Logo.bmp" ) ) )
				Assert.Equal( 16, bmp.Width );
			using ( System.Drawing.Icon ico = new System.Drawing.Icon( Path.Combine( c.Dir, "AppIcon.ico" ) ) )
				Assert.Equal( 16, ico.Width );
		}

		[Fact]
		public void FileVersionBecomesVersionInfo()
		{
			Assert.Contains( "VS_VERSION_INFO VERSIONINFO\r\nFILEVERSION 1,2,3,4\r\nPRODUCTVERSION 1,2,3,4\r\n", c.Rc );
			Assert.Contains( "VALUE \"CompanyName\", \"Sample Works\"", c.Rc );
		}

		[Fact]
		public void HeaderNumbersEveryIdOnceByRange()
		{
			// The space after the ID in the pattern keeps IDC_NUMERICUPDOWN1 from also matching
			// IDC_NUMERICUPDOWN1_EDIT.
			foreach ( Match m in Regex.Matches( c.Rc, "\\bID[A-Z]_\\w+" ) )
				Assert.Single( Regex.Matches( c.Header, "#define " + m.Value + " " ) );
			Assert.DoesNotContain( "IDOK", c.Header );
			// The default ranges are: dialogs from 100, controls from 1000, menu commands from
			// 6000 and strings from 10000. IDB_LOGO shares the dialog range after the two dialogs.
			Assert.Equal( 100, Converted.Defined( c.Header, "IDD_MAINFORM" ) );
			Assert.Equal( 101, Converted.Defined( c.Header, "IDD_OPTIONSFORM" ) );
			Assert.Equal( 1000, Converted.Defined( c.Header, "IDC_OKBUTTON" ) );
			Assert.Equal( 6000, Converted.Defined( c.Header, "IDM_OPENMENUITEM" ) );
			Assert.Equal( 10000, Converted.Defined( c.Header, "IDS_GREETING" ) );
			Assert.InRange( Converted.Defined( c.Header, "IDB_LOGO" ), 102, 110 );
			// MainForm's two menus name seven items, so with numbering from 6000 the next command
			// value is expected to be 6007.
			Assert.Contains( "#define _APS_NEXT_COMMAND_VALUE         6007\r\n", c.Header );
		}

		[Fact]
		public void OptionsSetTheOutputHeaderAndFirstNumbers()
		{
			string dir = Converted.NewDir();
			// The options use three spellings for their values: a separate argument, "=", and
			// joined directly to the option name.
			Converted.Run( "-o " + dir + " -rh ids.h -idd=200 -idc3000 -ids 5000 -idm=7000 " + Converted.Sample );
			string header = Converted.Read( Path.Combine( dir, "ids.h" ) );
			// The .rc has to include the header under its new name.
			Assert.Contains( "#include \"ids.h\"", Converted.Read( Path.Combine( dir, "SampleForms.rc" ) ) );
			Assert.Equal( 200, Converted.Defined( header, "IDD_MAINFORM" ) );
			Assert.Equal( 3000, Converted.Defined( header, "IDC_OKBUTTON" ) );
			Assert.Equal( 5000, Converted.Defined( header, "IDS_GREETING" ) );
			Assert.Equal( 7000, Converted.Defined( header, "IDM_OPENMENUITEM" ) );
		}

		[Fact]
		public void SeveralInputsShareOneNumbering()
		{
			string dir = Converted.NewDir();
			// Here -o is joined to its directory, and the second input is rcsharp.exe itself.
			Converted.Run( "-o" + dir + " " + Converted.Sample + " " + Path.Combine( Converted.Bin, "rcsharp.exe" ) );
			// the second input has no forms; its header still holds the first one's IDs
			Assert.Equal( 100, Converted.Defined( Converted.Read( Path.Combine( dir, "rcsharp_resource.h" ) ), "IDD_MAINFORM" ) );
		}
	}
}
