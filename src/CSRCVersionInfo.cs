/*
 * Builds the text of a VERSIONINFO resource script from a FileVersionInfo. Serialize writes the
 * header with the numeric file and product versions, fixed flag lines and a FILEOS line. It then
 * appends the StringFileInfo block from GetStringFileInfo and the VarFileInfo block from
 * GetVarFileInfo, both inside one BEGIN/END pair.
 */
using System;
using System.Diagnostics;

using win32;

namespace rcsharp{
/// <summary>
/// Version Info の RES 記法のテキストを生成します。
/// rcsharp は Version を直接サポートするコードを生成しないので自分で書いてね
/// </summary>
class CSRCVersionInfo {
	private const string CRLF = "\r\n";
	// VersionInfo
	static public bool Serialize( FileVersionInfo vi, out string buf){
		buf = "";
		// A null vi yields false with buf left empty, so a caller can skip the version section
		// entirely.
		if( vi == null ) return false;
		// Every NAME in the shared comment template becomes Version, and the result heads the
		// block.
		buf += CSRCFileStream.RESCOMMENT.Replace( "NAME", "Version" );
		
		buf += "VS_VERSION_INFO VERSIONINFO" + CRLF;
		buf += "FILEVERSION " + vi.FileMajorPart + "," + vi.FileMinorPart + "," + vi.FileBuildPart + "," + vi.FilePrivatePart + CRLF;
		buf += "PRODUCTVERSION " + vi.ProductMajorPart + "," + vi.ProductMinorPart + "," + vi.ProductBuildPart + "," + vi.ProductPrivatePart + CRLF;
		buf += "FILEFLAGSMASK 0x17L" + CRLF + "#ifdef _DEBUG" + CRLF + " FILEFLAGS 0x1L" + CRLF + "#else" + CRLF + " FILEFLAGS 0x0L" + CRLF + "#endif" + CRLF;
		buf += " FILEOS ";
		// FILEOS follows the platform of the process doing the serializing, not anything read from
		// vi.
		PlatformID platform = Environment.OSVersion.Platform;
		if( platform == PlatformID.WinCE ){
				buf += "VOS_WINCE";
		} else {
				buf += "VOS__WINDOWS32";
		}
		buf += CRLF;
		buf += " FILETYPE 0x01L" + CRLF;
		buf += " FILESUBTYPE 0x0L" + CRLF;
		buf += "BEGIN" + CRLF;
		buf += GetStringFileInfo( vi );
		buf += GetVarFileInfo( vi );
		buf += "END" + CRLF ;
		return true;
	}
	/// <summary>
	/// Writes nine string values in a fixed order, each passed through CSRCFileStream.Escape and
	/// wrapped in quotes; SpecialBuild is added as a tenth value only when it is non-empty.
	/// </summary>
	private static string GetStringFileInfo( FileVersionInfo vi ){
		string buf = "    BLOCK \"StringFileInfo\"" + CRLF;
		buf += "    BEGIN" + CRLF;
		buf += "        BLOCK \"041104b0\"" + CRLF;
		buf += "        BEGIN" + CRLF;
		buf += "            VALUE \"Comments\", \"" + CSRCFileStream.Escape( vi.Comments ) + "\"" + CRLF;
		buf += "            VALUE \"CompanyName\", \"" + CSRCFileStream.Escape( vi.CompanyName ) + "\"" + CRLF;
		buf += "            VALUE \"FileDescription\", \"" + CSRCFileStream.Escape( vi.FileDescription ) + "\"" + CRLF;
		buf += "            VALUE \"FileVersion\", \"" + CSRCFileStream.Escape( vi.FileVersion ) + "\"" + CRLF;
		buf += "            VALUE \"InternalName\", \"" + CSRCFileStream.Escape( vi.InternalName ) + "\"" + CRLF;
		buf += "            VALUE \"LegalCopyright\", \"" + CSRCFileStream.Escape( vi.LegalCopyright ) + "\"" + CRLF;
		buf += "            VALUE \"OriginalFilename\", \"" + CSRCFileStream.Escape( vi.OriginalFilename ) + "\"" + CRLF;
		buf += "            VALUE \"ProductName\", \"" + CSRCFileStream.Escape( vi.ProductName ) + "\"" + CRLF;
		buf += "            VALUE \"ProductVersion\", \"" + CSRCFileStream.Escape( vi.ProductVersion ) + "\"" + CRLF;
		if( !( vi.SpecialBuild == null || vi.SpecialBuild.Length <= 0 ) )
		buf += "            VALUE \"SpecialBuild\", \"" + CSRCFileStream.Escape( vi.SpecialBuild ) + "\"" + CRLF;
		buf += "        END" + CRLF;
		buf += "    END" + CRLF;
		return buf;
	}
	/// <summary>
	/// The Translation pair is fixed and does not depend on vi, so it has to be kept consistent by
	/// hand with the block name written in GetStringFileInfo.
	/// </summary>
	private static string GetVarFileInfo( FileVersionInfo vi ){
		string buf = "    BLOCK \"VarFileInfo\"" + CRLF;
		buf += "    BEGIN" + CRLF;
		buf += "        VALUE \"Translation\", 0x411, 1200" + CRLF;
		buf += "    END" + CRLF;
		return buf;
	}
}
}
