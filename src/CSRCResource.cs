using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;

namespace rcsharp{
/// <summary>
/// Writes the bitmaps, icons and strings of the assembly's Properties.Resources class. Bitmaps and
/// icons are saved as files beside the .rc, which names them.
/// </summary>
class CSRCResource {
	private const string CRLF = "\r\n";
	const BindingFlags STATIC = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

	/// <summary>
	/// The &lt;namespace&gt;.Properties.Resources class of the assembly, or null.
	/// </summary>
	static public Type GetPropertiesResource( Assembly asm ){
		foreach( Type t in asm.GetTypes() ){
			if( t.Name == "Resources" && t.Namespace != null && t.Namespace.EndsWith( "Properties" ) ) return t;
		}
		return null;
	}

	/// <summary>
	/// The name of the resource property holding the same picture as image. Each read of such a
	/// property makes a new Bitmap, so the pictures are compared by size and pixels.
	/// </summary>
	static public string GetResourceName( Type type, Image image ){
		Bitmap bmp = image as Bitmap;
		if( type == null || bmp == null ) return null;
		foreach( PropertyInfo pi in type.GetProperties( STATIC ) ){
			if( pi.PropertyType != typeof( Bitmap ) ) continue;
			Bitmap res = pi.GetValue( null, null ) as Bitmap;
			if( res != null && SamePixels( res, bmp ) ) return pi.Name;
		}
		return null;
	}

	static bool SamePixels( Bitmap a, Bitmap b ){
		if( a.Size != b.Size ) return false;
		for( int y = 0; y < a.Height; y++ ){
			for( int x = 0; x < a.Width; x++ ){
				if( a.GetPixel( x, y ) != b.GetPixel( x, y ) ) return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Returns false and writes nothing when there is no Properties.Resources class or it holds
	/// no bitmap, icon or string.
	/// </summary>
	static public bool Serialize( Assembly asm, CSResID resIDs, string directory, out string buf ){
		buf = "";
		Type type = GetPropertiesResource( asm );
		if( type == null ) return false;
		string bitmaps = "", icons = "", strings = "";
		foreach( PropertyInfo pi in type.GetProperties( STATIC ) ){
			object value = pi.GetValue( null, null );
			if( value is Bitmap ){
				string id = CSResID.MakeIDString( "IDB_", pi.Name );
				resIDs.Add( id );
				( ( Bitmap ) value ).Save( Path.Combine( directory, pi.Name + ".bmp" ), ImageFormat.Bmp );
				bitmaps += id + " BITMAP \"" + pi.Name + ".bmp\"" + CRLF;
			} else if( value is Icon ){
				string id = CSResID.MakeIDString( "IDI_", pi.Name );
				resIDs.Add( id );
				using( FileStream fs = File.Create( Path.Combine( directory, pi.Name + ".ico" ) ) ){
					( ( Icon ) value ).Save( fs );
				}
				icons += id + " ICON \"" + pi.Name + ".ico\"" + CRLF;
			} else if( value is string ){
				string id = CSResID.MakeIDString( "IDS_", pi.Name );
				resIDs.Add( id );
				strings += "    " + id + " \"" + CSRCFileStream.Escape( ( string ) value ) + "\"" + CRLF;
			}
		}
		if( bitmaps.Length > 0 ) buf += CSRCFileStream.RESCOMMENT.Replace( "NAME", "Bitmap" ) + bitmaps + CRLF;
		if( icons.Length > 0 ) buf += CSRCFileStream.RESCOMMENT.Replace( "NAME", "Icon" ) + icons + CRLF;
		if( strings.Length > 0 ) buf += CSRCFileStream.RESCOMMENT.Replace( "NAME", "String Table" ) + "STRINGTABLE" + CRLF + "BEGIN" + CRLF + strings + "END" + CRLF + CRLF;
		return buf.Length > 0;
	}
}
}
