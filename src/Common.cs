using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// Holds the assembly being converted; its path is the one it was loaded from.
	/// </summary>
	public class CSAssembly
	{
		Assembly	m_Assembly	= null;

		public Assembly Assembly
		{
			get
			{
				return m_Assembly;
			}
		}

		/// <summary>
		/// Returns false, with the reason printed, when the file cannot be loaded.
		/// </summary>
		public bool LoadFrom( string path )
		{
			try
			{
				m_Assembly = Assembly.LoadFrom( path );
			}
			catch ( Exception ex )
			{
				CSConsole.WriteLine( ex.Message );
				return false;
			}
			return true;
		}

		public Type[] GetTypes()
		{
			return m_Assembly.GetTypes();
		}

		public string GetAssemblyPath()
		{
			return m_Assembly.Location;
		}
	}

	public class CSTypeHelper
	{
		/// <summary>
		/// True when type derives from baseType; the type itself does not count.
		/// </summary>
		public static bool IsBaseType( Type type, Type baseType )
		{
			return type.IsSubclassOf( baseType );
		}

		/// <summary>
		/// True when type is baseType itself or derives from it.
		/// </summary>
		public static bool IsDerived( Type type, Type baseType )
		{
			return type == baseType || type.IsSubclassOf( baseType );
		}
	}

	public class CSConsole
	{
		public static void WriteLine( string text )
		{
			Console.WriteLine( text );
		}

		public static void Write( string text )
		{
			Console.Write( text );
		}
	}

	/// <summary>
	/// A text file written in code page 932. Its users never close it, so every Write appends to
	/// the file at once.
	/// </summary>
	public class CSFileStream
	{
		static readonly Encoding	ENCODING	= Encoding.GetEncoding( 932 );
		string	m_Path	= null;

		public CSFileStream()
		{
		}

		public CSFileStream( string path, FileMode mode )
		{
			new FileStream( path, mode, FileAccess.Write ).Close();
			m_Path = path;
		}

		public bool Open( string path, FileMode mode )
		{
			try
			{
				new FileStream( path, mode, FileAccess.Write ).Close();
			}
			catch ( Exception ex )
			{
				CSConsole.WriteLine( ex.Message );
				return false;
			}
			m_Path = path;
			return true;
		}

		public void Write( string text )
		{
			File.AppendAllText( m_Path, text, ENCODING );
		}
	}

	public class CSFont
	{
		/// <summary>
		/// The average character width in pixels as Windows takes it for dialog base units: the
		/// width of A-Z and a-z over 52, rounded.
		/// </summary>
		public static int AveCharWidth( Font font )
		{
			string letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
			int width = TextRenderer.MeasureText( letters, font, Size.Empty, TextFormatFlags.NoPadding ).Width;
			return ( width + 26 ) / 52;
		}
	}

	public class CSCharctors
	{
		/// <summary>
		/// Keeps letters, digits and '_' only.
		/// </summary>
		public static string StripAlphaNumber( string text )
		{
			StringBuilder sb = new StringBuilder();
			foreach ( char c in text )
			{
				if ( char.IsLetterOrDigit( c ) || c == '_' )
					sb.Append( c );
			}
			return sb.ToString();
		}
	}
}
