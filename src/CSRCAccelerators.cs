using System;
using System.Collections.Generic;
using System.Windows.Forms;

using rcsharp.RES;

namespace rcsharp{
/// <summary>
/// Accelerator Serializer
/// </summary>
class CSRCAccelerators {
	private const string CRLF = "\r\n";
	/// <summary>
	/// Accelerator text
	/// </summary>
	/// <param name="keys">dictionary of Keys and ToolStripMenuItem</param>
	/// <param name="buf">serialized text.</param>
	static public bool Serialize( Dictionary< Keys, ToolStripItem > keys, string name, out string buf ){
		buf = "";
		if( keys == null ) return false;
		if( keys.Count == 0 ) return false;
		buf += CSResID.MakeIDString( "IDC_", name );
		buf += " ACCELERATORS";
		buf += CRLF;
		buf += "BEGIN";
		buf += CRLF;

		string tab = "    ";
		foreach( KeyValuePair< Keys, ToolStripItem > pair in keys ){
			bool isVirtKey = false;
			string cond = "";
			string keyname = "";
			Keys key = pair.Key;
			// Any modifier forces VIRTKEY, since ASCII entries cannot carry CONTROL, SHIFT or ALT.
			// A letter is always VIRTKEY, as an ASCII uppercase letter matches only the shifted
			// key; only a bare digit stays ASCII.
			if( ( key & Keys.Control ) == Keys.Control ){
				cond += ", CONTROL";
				key = key - ( int ) Keys.Control;
				isVirtKey = true;
			}
			if( ( key & Keys.Shift ) == Keys.Shift ){
				cond += ", SHIFT";
				key = key - ( int ) Keys.Shift;
				isVirtKey = true;
			}
			if( ( key & Keys.Alt ) == Keys.Alt ){
				cond += ", ALT";
				key = key - ( int ) Keys.Alt;
				isVirtKey = true;
			}
			if( key >= Keys.A && key <= Keys.Z ){
				keyname = "\"" + key.ToString() + "\"";
				isVirtKey = true;
			} else if( key >= Keys.D0 && key <= Keys.D9 ){
				keyname = "\"" + key.ToString().Substring( 1 ) + "\"";
			} else  {
				// Other keys use their Keys enum name uppercased with VK_ prefixed, e.g. Keys.F5
				// gives VK_F5.
				keyname = "VK_" + key.ToString().ToUpper();
				isVirtKey = true;
			}
			string type = "";
			if( isVirtKey ){
				type = ", VIRTKEY";
			} else {
				type = ", ASCII";
			}
			buf += tab;
			// Pads the key name to eight characters so the identifier column lines up.
			while( keyname.Length < 8 ){ 
				keyname += " "; 
			}
			buf += keyname;
			buf += " ," + CSResID.MakeIDString( "IDM_", pair.Value.Name );
			buf += type;
			buf += cond;
			buf += CRLF; 
		}
		buf += "END";
		buf += CRLF;
		buf += CRLF;
		return true;
	}
}
}
