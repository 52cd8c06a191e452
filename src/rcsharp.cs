/*
 * Loads an assembly, creates an instance of each Form type in it, and turns those forms, their
 * menus and the menus' shortcut keys into a Windows resource script plus its ID header.
 * Form2Res.Convert runs CollectForm first, which fills the form, menu and shortcut collections. It
 * then runs Output, which writes the .rc sections in a fixed order and finally dumps the shared
 * CSResID table as the header. Main reads switches for the output folder, header name and first ID
 * numbers, then converts each input file with one CSResID, so numbers keep rising from one file to
 * the next.
 */
#region using

using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using rcsharp.RES;
using Common;

#endregion

namespace rcsharp
{
	public class Form2Res
	{
		/// <summary>
		/// Filled by CollectForm and read by Output, so these are null until CollectForm has run.
		/// </summary>
		Common.CSAssembly		m_Assembly		= null;
		List<Form>				m_Forms			= null;
		Dictionary<string, ToolStrip>	m_Menus			= null;
		/// <summary>
		/// Maps each shortcut key combination to the first menu item found with it.
		/// </summary>
		Dictionary<Keys, ToolStripItem>	m_AccKeys		= null;
		
		public Form2Res()
		{
		}

		public bool Convert( string asm_path, CSResID resIDs, string directory, string resheader )
		{
			if ( !CollectForm( asm_path ) )
				return false;
			
			string basename = System.IO.Path.GetFileNameWithoutExtension( asm_path );

			// Without a directory, output goes beside the assembly: App.dll in folder D gives
			// D\App_resource.h and D\App.rc.
			if ( directory == null )
			{
				// set current directory with full path if not specified.
				directory = System.IO.Path.GetDirectoryName( System.IO.Path.GetFullPath( asm_path ) );
			}

			// header
			string head = System.IO.Path.Combine( directory, basename + "_resource.h" );
			if ( resheader != null ){
				// A given header name is combined with the directory; a rooted name replaces it,
				// as Path.Combine does.
				head = System.IO.Path.Combine( directory, resheader );
			}

			// output resource file name.
			string rc = basename + ".rc";
			rc = System.IO.Path.Combine( directory, rc );

			return Output( resIDs, head, rc, directory );
		}

		public bool CollectForm( string asm_path )
		{
			m_Assembly = new CSAssembly();

			if ( !m_Assembly.LoadFrom( asm_path ) )
				return false;

			Type[] ts = m_Assembly.GetTypes();
			m_Forms = new List<Form>();
			m_Menus = new Dictionary<string, ToolStrip>();
			m_AccKeys = new Dictionary<Keys, ToolStripItem>();
			try
			{
				foreach ( Type t in ts )
				{
					// Only classes that are Form or derive from it are created; the true argument
					// lets Activator use a non-public parameterless constructor.
					if ( t.IsClass 
						&& ( t == typeof(Form) || CSTypeHelper.IsBaseType( t, typeof(Form) ) )
						)
					{
						CSConsole.WriteLine( t.FullName );
						
						// open form
						Object o = Activator.CreateInstance( t, true );
						Form form = o as Form;
						if ( form != null )
						{
							m_Forms.Add( form );
							
							// Reads every instance field, public or not, and keeps those holding a
							// MenuStrip or ContextMenuStrip, keyed by field name.
							FieldInfo[] fis = form.GetType().GetFields( BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance );
							foreach ( FieldInfo fi in fis )
							{
								string name = fi.Name;
								o = fi.GetValue( form );

								MenuStrip menu = o as MenuStrip;
								// Forms often give their menus the same field name; one menu is
								// kept for a name, the one found first.
								if ( menu != null && !m_Menus.ContainsKey( name ) )
								{
									m_Menus.Add(name, menu);
								}
								
								ContextMenuStrip contextmenu = o as ContextMenuStrip;
								if ( contextmenu != null && !m_Menus.ContainsKey( name ) )
								{
									m_Menus.Add(name, contextmenu);
								}
							}	// FieldInfo
						}	// form
					}
				}

				// collect menus' shortcut key
				foreach (ToolStrip strip in m_Menus.Values)
				{
					// Runs after every form has been scanned, so shortcut keys are gathered from
					// the menus of all forms together.
					foreach ( ToolStripItem ti in strip.Items )
					{
						CollectShortcutKeys( ti );
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception ends the scan, but what was gathered so far stays and true is
				// still returned; false comes only from a failed LoadFrom.
				Console.WriteLine( ex.Message );
			}

			return true;
		}

		public void CollectShortcutKeys( ToolStripItem strip )
		{
			// Items that are not menu items, such as separators, are skipped along with anything
			// beneath them.
			ToolStripMenuItem item = strip as ToolStripMenuItem;

			if ( item == null )
				return;

			Keys key = item.ShortcutKeys;

			// A key combination on two items is kept once, for the item found first.
			if ( key != Keys.None && !m_AccKeys.ContainsKey( key ) )
			{
				m_AccKeys.Add( key, strip );
			}

			// Recursive call for Dropdown
			foreach ( ToolStripItem si in item.DropDownItems )
			{
				CollectShortcutKeys( si );
			}
		}

		/// <summary>
		/// Output replaces resource.h with the real header file name before writing this.
		/// </summary>
		string HEADER = 
	"// " + Application.ProductName + " generated resource script.\r\n"
    + "//\r\n"
    + "#include \"resource.h\"\r\n"
    + "\r\n"
    ;

		enum MACROS
		{
			APSTUDIO_READONLY_SYMBOLS,
			APSTUDIO_HIDDEN_SYMBOLS,
			APSTUDIO_INVOKED,
		}

		const string CRLF = "\r\n";
		const string SEPARATE =
			"/////////////////////////////////////////////////////////////////////////////\r\n";

		/// <summary>
		/// The enum names are concatenated as text, so renaming a member of MACROS changes the
		/// emitted preprocessor symbol.
		/// </summary>
		static string APSTUDIO_FIELD
		{
			get
			{
				string s;

				s = "#define ";
				s += MACROS.APSTUDIO_READONLY_SYMBOLS;
				s += CRLF;
				s += SEPARATE;

				s += "//\r\n";
				s += "// Generated from the TEXTINCLUDE 2 resource.";
				s += "\r\n";
				s += "//\r\n";
				s += "#ifndef " + MACROS.APSTUDIO_INVOKED;
				s += CRLF;
				s += "#include \"targetver.h\"";
				s += CRLF;
				s += "#endif ";
				s += CRLF;
				s += "#define " + MACROS.APSTUDIO_HIDDEN_SYMBOLS;
				s += CRLF;
				s += "#include \"windows.h\"";
				s += CRLF;
				s += "#undef " + MACROS.APSTUDIO_HIDDEN_SYMBOLS;
				s += CRLF;
				s += "\r\n\r\n";

				s += SEPARATE;

				s += "#undef ";
				s += MACROS.APSTUDIO_READONLY_SYMBOLS;
				s += "\r\n\r\n";
				
				return s;
			}
		}
		const string BEGIN_TEXTINCLUDE =
@"#ifdef APSTUDIO_INVOKED
/////////////////////////////////////////////////////////////////////////////
//
// TEXTINCLUDE//
";
		const string END_TEXTINCLUDE =
@"#endif    // APSTUDIO_INVOKED


";
		/// <summary>
		/// Output replaces resource.h here with the real header file name.
		/// </summary>
		const string TEXTINCLUDE1 =
@"1 TEXTINCLUDE 
BEGIN
    ""resource.h\0""
END

";
		/// <summary>
		/// In these verbatim strings a doubled quote is one quote, while \r\n and \0 stay literal
		/// backslash text, which the resource compiler reads as escapes inside its quoted strings.
		/// </summary>
		const string TEXTINCLUDE2 =
@"2 TEXTINCLUDE 
BEGIN
    ""#ifndef APSTUDIO_INVOKED\r\n""
    ""#include """"targetver.h""""\r\n""
    ""#endif \r\n""
    ""#define APSTUDIO_HIDDEN_SYMBOLS\r\n""
    ""#include """"windows.h""""\r\n""
    ""#undef APSTUDIO_HIDDEN_SYMBOLS\r\n""
    ""\0""
END
";

		const string TEXTINCLUDE3 =
@"3 TEXTINCLUDE 
BEGIN
    ""\r\n""
    ""\0""
END

";

		/// <summary>
		/// Writes the header, the APSTUDIO block, then a Japanese language section holding
		/// TEXTINCLUDE, dialogs, menus, accelerators, other resources and version info, then closes
		/// it and writes the ID header; false is returned only when the .rc file cannot be opened.
		/// </summary>
		bool Output( CSResID resIDs, string head, string rc, string directory )
		{
			string headfilename = System.IO.Path.GetFileName( head );
			string rcfilename = System.IO.Path.GetFileNameWithoutExtension( rc );

			CSRCFileStream sw = new CSRCFileStream();
			if ( !sw.Open( rc, FileMode.Create ) )
			{
				return false;
			}

			sw.Write( HEADER.Replace( "resource.h", headfilename ) );
			sw.Write( APSTUDIO_FIELD );

			// start of file
			string buf = SEPARATE
				+ "// 日本語 resources\r\n"
				+ "\r\n";
			sw.Write( buf );

			// language
			buf = (
				"#if !defined(AFX_RESOURCE_DLL) || defined(AFX_TARG_JPN)\r\n" +
				"#ifdef _WIN32\r\n" +
				"LANGUAGE LANG_JAPANESE, SUBLANG_DEFAULT\r\n" +
				"#pragma code_page(932)\r\n" +
				"#endif //_WIN32\r\n" +
				"\r\n" );
			sw.Write( buf );

			// TEXTINCLUDE
			sw.Write( BEGIN_TEXTINCLUDE );
			sw.Write( TEXTINCLUDE1.Replace( "resource.h", headfilename ) );
			sw.Write( TEXTINCLUDE2 );
			sw.Write( TEXTINCLUDE3 );
			sw.Write( END_TEXTINCLUDE );

			// Dialogs
			if ( m_Forms.Count > 0 )
			{
				buf = CSRCFileStream.RESCOMMENT.Replace( "NAME", "Dialog" );
				sw.Write( buf );
				foreach ( Form f in m_Forms )
				{
					// Each form is shown while CSRCDialog.Serialize reads it and hidden
					// afterwards; a form that fails to serialize adds nothing.
					f.Show();
					if ( CSRCDialog.Serialize( f, resIDs, out buf ) )
					{
						sw.Write( buf );
					}
					f.Hide();
				}
			}

			// Menus
			buf = CSRCFileStream.RESCOMMENT.Replace( "NAME", "Menu" );
			sw.Write( buf );
			foreach ( KeyValuePair<string,ToolStrip> kp in m_Menus )
			{
				if ( CSRCToolStrip.SerializeMenuStrip( kp.Value, kp.Key, resIDs, out buf ) )
				{
					sw.Write( buf );
				}
			}

			// Accelerator
			buf = CSRCFileStream.RESCOMMENT.Replace( "NAME", "アクセラレータ" );
			sw.Write( buf );
			// The accelerator table takes the .rc base name, and only when it is written does that
			// name become an IDC_ ID.
			if ( CSRCAccelerators.Serialize( m_AccKeys, rcfilename, out buf ) )
			{
				sw.Write( buf );
				resIDs.Add( CSResID.MakeIDString( "IDC_", rcfilename ) );
			}

			// dialog resource
			if ( CSRCResource.Serialize( m_Assembly.Assembly, resIDs, directory, out buf ) )
			{
				sw.Write( buf );
			}

			// Version
			FileVersionInfo info = FileVersionInfo.GetVersionInfo( m_Assembly.GetAssemblyPath() );
			if ( CSRCVersionInfo.Serialize( info, out buf ) )
			{
				sw.Write( buf );
			}

			// end of file
			buf = "#endif    // 日本語 resources\r\n";
			buf += SEPARATE;
			sw.Write( buf );

			// Stays last so the accelerator ID added above, and any ID the serializers add to
			// resIDs, reach the header; its result is not checked.
			resIDs.DumpFile( head, rc );

			return true;
		}	// Output
	}
	
	class Program
	{
		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			Form2Res conv = new Form2Res();

			// argument check
			string output_directory = null;
			string header_file = null;
			// Element 0 is the program path, so parsing starts at 1.
			string[] args = Environment.GetCommandLineArgs();
			List<string> inputfiles = new List<string>();
			int DIALOG = 100;
			int CONTROL = 1000;
			int STRING = 10000;
			int MENU = 6000;
			for ( int i = 1; i < args.Length; i++ )
			{
				// A switch takes its value joined (-oout), after an equals sign (-o=out) or as the
				// next argument; a dash argument matching no switch is taken as an input file.
				if ( args[i].IndexOf( '-' ) == 0 )
				{
					// switches
					string    value = null;
					// -o is tested first, so any argument beginning with -o is read as it.
					if ( ParseOption( args[i], "-o", ref value) )
					{
						output_directory = value;
						if ( output_directory == null || output_directory.Length == 0 )
						{
							if ( i < args.Length - 1 )
							{
								output_directory = args[i + 1];
								i++;
							}
						}
						if ( output_directory.StartsWith( "\"" ) )
						{
							output_directory = output_directory.Substring(1, output_directory.Length - 2);
						}
					}
					else if ( ParseOption( args[i], "-rh", ref value ) )
					{
						header_file = value;
						if ( header_file == null || header_file.Length == 0 )
						{
							if ( i < args.Length - 1 )
							{
								header_file = args[i + 1];
								i++;
							}
						}
					}
					else if ( ParseOption( args[i], "-idd", ref value ) )
					{
						if ( value == null || value.Length == 0 )
						{
							if ( i < args.Length - 1 )
							{
								value = args[i + 1];
								i++;
							}
						}
						// A value that is not a number leaves the default start unchanged.
						try
						{
							DIALOG = Int32.Parse( value );
						}
						catch
						{
						}
					}
					else if ( ParseOption( args[i], "-idc", ref value ) )
					{
						if ( value == null || value.Length == 0 )
						{
							if ( i < args.Length - 1 )
							{
								value = args[i + 1];
								i++;
							}
						}
						try
						{
							CONTROL = Int32.Parse( value );
						}
						catch
						{
						}
					}
					else if ( ParseOption( args[i], "-ids", ref value ) )
					{
						if ( value == null || value.Length == 0 )
						{
							if ( i < args.Length - 1 )
							{
								value = args[i + 1];
								i++;
							}
						}
						try
						{
							STRING = Int32.Parse( value );
						}
						catch
						{
						}
					}
					else if ( ParseOption( args[i], "-idm", ref value ) )
					{
						if ( value == null || value.Length == 0 )
						{
							if ( i < args.Length - 1 )
							{
								value = args[i + 1];
								i++;
							}
						}
						try
						{
							MENU = Int32.Parse( value );
						}
						catch
						{
						}
					}
					else
					{
						inputfiles.Add( args[i] );
					}
				}
				else
				{
					inputfiles.Add( args[i] );
				}
			}

			// One table serves every input, so a second file's dialog numbers continue after the
			// first's, at 102 if the first used 100 and 101.
			CSResID resIDs = new CSResID( DIALOG, CONTROL, STRING, MENU );

			if ( output_directory != null && output_directory.Length > 0 )
			{
				// The folder is created even when no input is given and only help is printed.
				if ( !Directory.Exists( output_directory ))
				{
					Directory.CreateDirectory( output_directory );
				}
			}

			// help message
			if ( inputfiles.Count == 0 )
			{
				Console.WriteLine("options");
				Console.WriteLine("-o<output_directory>    : Specifies the output directory.");
				Console.WriteLine("-rh<filename>           : Specifies the output resource.h filename.");
				Console.WriteLine("-idd<number>            : First IDD(IDR, IDI, IDB) Number.");
				Console.WriteLine("-idc<number>            : First IDC Number.");
				Console.WriteLine("-ids<number>            : First IDS Number.");
				Console.WriteLine("-idm<number>            : First IDM Number.");
			}
			else
			{
				// With -rh and several inputs a notice is printed, but each input is still
				// converted with that same header name.
				if ( header_file != null && inputfiles.Count > 1 )
				{
					Console.WriteLine( "During the conversion of multiple files can be specified. -rh<filename>" );
				}
				// convert .dll files
				for ( int i = 0; i < inputfiles.Count; i++ )
				{
					// The result is ignored, so a failed input does not stop the rest.
					conv.Convert(inputfiles[i], resIDs, output_directory, header_file);
				}
			}
		}	// Main

		/// <summary>
		/// Returns true when arg starts with option and sets value to the rest, skipping one =
		/// right after the option: "-idd=200" and "-idd200" both give "200", while "-idd" alone
		/// gives an empty string, which Main treats as a request for the next argument.
		/// </summary>
		public static bool ParseOption( string arg, string option, ref string value)
		{
			if ( arg.IndexOf( option ) != 0 )
				return false;

			int s = option.Length;
			if ( arg.IndexOf( '=' ) == s )
				s++;

			value = arg.Substring( s );

			return true;
		}
	}	// class Program
}
