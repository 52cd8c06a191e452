/*
 * Turns individual WinForms controls into dialog-script lines. Most serializers read the live
 * window style with GetWindowLong and cast its low bits to a control-specific style enum. They
 * keep the general window bits through WS.MASK, join both into a style string and hand off to
 * CSRCControl.Serialize. That method records an IDC_ id in resIDs and emits a CONTROL line through
 * CSRCDialog.MakeScriptString. The link label emits an LTEXT line instead, and up-down controls
 * are split into an edit and a button, each written as its own line.
 */
using System;
using System.Windows.Forms;

using win32;
using rcsharp.RES;

namespace rcsharp{
class CSRCPictureBox {
	private const string CRLF = "\r\n";
	static public bool Serialize( Form form, PictureBox ctrl, string name, CSResID resIDs, out string buf ){
		buf = "";
		if( ctrl == null ) return false;
		WS ws = ( WS ) API.GetWindowLong( ctrl, API.GWL.GWL_STYLE );
		// The low 16 bits become the static style and SS_BITMAP is added on top, so this line is
		// always a bitmap static.
		API.SS ss = ( API.SS ) ( ( long ) ws & 0xFFFF | ( long ) API.SS.SS_BITMAP );
		ws = ws & WS.MASK;
		string style = CSRCWindow.MakeStyleString( ss.ToString(), ws.ToString() );
		string image = null; 
		// With no ImageLocation, the image is matched against the form assembly's properties
		// resources: a match named logo gives IDB_LOGO, and no match falls back to IDB_BITMAP1. A
		// set location is written as a quoted path instead.
		if( ctrl.ImageLocation == null ){
			System.Type type = CSRCResource.GetPropertiesResource( form.GetType().Assembly );
			string rsc = CSRCResource.GetResourceName( type, ctrl.Image );
			if( rsc == null ){ 
				image = "IDB_BITMAP1";
			} else {
				image = "IDB_" + rsc.ToUpper();
			}
		} else {
			image = "\"" + ctrl.ImageLocation + "\"";
		}
		// The image reference is passed in the text slot of the eight-argument overload, and the
		// class is Static.
		return CSRCControl.Serialize( form, ctrl, name, resIDs, image, "Static", style, out buf );
	}
}

class CSRCLinkLabel {
	private const string CRLF = "\r\n";
	static public bool Serialize( Form form, LinkLabel ctrl, string name, CSResID resIDs, out string buf ){
		buf = "";
		if( ctrl == null ) return false;
		WS ws = ( WS ) API.GetWindowLong( ctrl, API.GWL.GWL_STYLE );
		// The live control-specific style bits are not read.
		ws = ws & WS.MASK;
		// Text
		string text = "\"<a>" + CSRCFileStream.Escape( ctrl.Text ) + "</a>\"";
		string id = CSResID.MakeIDString( "IDC_", name );
		string nonstyle = CSRCWindow.GetNotStyleString( ctrl );
		// Emitted as LTEXT with the escaped text wrapped in a tags, combining the masked window
		// style with the non-style string.
		buf += CSRCDialog.MakeScriptString( form, CSRCFileStream.DLGSCRIPTTYPE.LTEXT, ctrl, text, id, CSRCWindow.MakeStyleString( ws.ToString(), nonstyle ) );
		buf += CRLF;
		resIDs.Add( id );
		return true;
	}
}

class CSRCRichTextBox {
	private const string CRLF = "\r\n";
	static public bool Serialize( Form form, RichTextBox ctrl, string name, CSResID resIDs, out string buf ){
		buf = "";
		if( ctrl == null ) return false;
		WS ws = ( WS ) API.GetWindowLong( ctrl, API.GWL.GWL_STYLE );
		// Only the low 16 bits are read as edit styles; the rest of the style reaches the output
		// only as far as WS.MASK keeps it.
		API.ES es = ( API.ES ) ( ( long ) ws & 0xFFFF );
		ws = ws & WS.MASK;
		string style = CSRCWindow.MakeStyleString( es.ToString(), ws.ToString() );
		return CSRCControl.Serialize( form, ctrl, name, resIDs, "RichEdit20A", style, out buf );
	}
}

class CSRCTrackBar {
	private const string CRLF = "\r\n";
	static public bool Serialize( Form form, TrackBar ctrl, string name, CSResID resIDs, out string buf ){
		buf = "";
		if( ctrl == null ) return false;
		WS ws = ( WS ) API.GetWindowLong( ctrl, API.GWL.GWL_STYLE );
		API.TBS tbs = ( API.TBS ) ( ( long ) ws & 0xFFFF );
		ws = ws & WS.MASK;
		string style = CSRCWindow.MakeStyleString( tbs.ToString(), ws.ToString() );
		return CSRCControl.Serialize( form, ctrl, name, resIDs, "msctls_trackbar32", style, out buf );
	}
}

class CSRCDateTimePicker {
	private const string CRLF = "\r\n";
	static public bool Serialize( Form form, DateTimePicker ctrl, string name, CSResID resIDs, out string buf ){
		buf = "";
		if( ctrl == null ) return false;
		WS ws = ( WS ) API.GetWindowLong( ctrl, API.GWL.GWL_STYLE );
		// Date picker and month calendar styles take only the low 8 bits, unlike the 16 bits used
		// for the static, edit and trackbar styles.
		API.DTS dts = ( API.DTS ) ( ( long ) ws & 0xFF );
		ws = ws & WS.MASK;
		string style = CSRCWindow.MakeStyleString( dts.ToString(), ws.ToString() );
		return CSRCControl.Serialize( form, ctrl, name, resIDs, "SysDateTimePick32", style, out buf );
	}
}

class CSRCMonthCalendar {
	private const string CRLF = "\r\n";
	static public bool Serialize( Form form, MonthCalendar ctrl, string name, CSResID resIDs, out string buf ){
		buf = "";
		if( ctrl == null ) return false;
		WS ws = ( WS ) API.GetWindowLong( ctrl, API.GWL.GWL_STYLE );
		API.MCS mcs = ( API.MCS ) ( ( long ) ws & 0xFF );
		ws = ws & WS.MASK;
		string style = CSRCWindow.MakeStyleString( mcs.ToString(), ws.ToString() );
		return CSRCControl.Serialize( form, ctrl, name, resIDs, "SysMonthCal32", style, out buf );
	}
}

class CSRCPanel {
	private const string CRLF = "\r\n";
	static public bool Serialize( Form form, Panel ctrl, string name, CSResID resIDs, out string buf ){
		buf = "";
		if( ctrl == null ) return false;
		WS ws = ( WS ) API.GetWindowLong( ctrl, API.GWL.GWL_STYLE );
		// SS_BLACKFRAME is ORed into every panel's static style, on top of whatever the live
		// style carries.
		API.SS ss = ( API.SS ) ( ( long ) ws & 0xFFFF | ( long ) API.SS.SS_BLACKFRAME );
		ws = ws & WS.MASK;
		string style = CSRCWindow.MakeStyleString( ss.ToString(), ws.ToString() );
		return CSRCControl.Serialize( form, ctrl, name, resIDs, "Static", style, out buf );
	}
}

class CSRCControl {
	private const string CRLF = "\r\n";
	static public bool Serialize( Form form, Control ctrl, string name, CSResID resIDs, string classname, string style, out string buf ){
		// This overload uses the control's Name, quoted, as the text field.
		string text = "\"" + ctrl.Name + "\"";
		return Serialize( form, ctrl, name, resIDs, text, classname, style, out buf );
	}

	/// <summary>
	/// Returns false only for a null control. Otherwise it writes one CONTROL line plus CRLF and
	/// records the IDC_ id derived from name in resIDs.
	/// </summary>
	static public bool Serialize( Form form, Control ctrl, string name, CSResID resIDs, string text, string classname, string style, out string buf ){
		buf = "";
		if( ctrl == null ) return false;
		string id = CSResID.MakeIDString( "IDC_", name );
		resIDs.Add( id );
		string nonstyle = CSRCWindow.GetNotStyleString( ctrl );
		buf += CSRCDialog.MakeScriptString( form, CSRCFileStream.DLGSCRIPTTYPE.CONTROL, ctrl, text, id, classname, CSRCWindow.MakeStyleString( style, nonstyle ) );
		buf += CRLF;
		return true;
	}
}

class CSRCUpDownEdit {
	private const string CRLF = "\r\n";
	static public bool Serialize( Form form, TextBox ctrl, string name, CSResID resIDs, out string buf ){
		// Suffixing the name with _EDIT keeps the edit's id apart from the button's, which reuses
		// the bare name.
		return CSRCTextBox.Serialize( form, ctrl, name + "_EDIT", resIDs, out buf );
	}
}

class CSRCUpDownButton {
	private const string CRLF = "\r\n";
	static public bool Serialize( Form form, Control ctrl, string name, CSResID resIDs, out string buf ){
		buf = "";
		if( ctrl == null ) return false;
		string id = CSResID.MakeIDString( "IDC_", name );
		WS ws = ( WS ) API.GetWindowLong( ctrl, API.GWL.GWL_STYLE );
		// UDS_AUTOBUDDY is always ORed into the style bits. Here the whole window style, unmasked,
		// is also appended.
		API.UDS uds = ( API.UDS ) ( ( long ) ws & 0xFFFF | ( long ) API.UDS.UDS_AUTOBUDDY );
		string style = "";
		// Flag enum names come out comma-separated, so replacing commas with bars turns A, B into
		// A| B for the RC style field.
		if( uds != 0 ) style += uds.ToString().Replace( ',', '|' );
		if( ws != 0 ){ 
			if( uds != 0 ) style += "| ";
			style += ws.ToString().Replace( ',', '|' );
		}
		return CSRCControl.Serialize( form, ctrl, name, resIDs, "msctls_updown32", style, out buf );
	}
}

/// <summary>
/// Finds the inner edit and button of an UpDownBase by reflecting over the instance fields that
/// UpDownBase declares and matching field type names: UpDownEdit and UpDownButtons on .NET,
/// UpDownTextBox and UpDownSpinner on Mono.
/// </summary>
class CSRCUpDownBase {
	private const string CRLF = "\r\n";
	static public bool Serialize( Form form, UpDownBase ctrl, string name, CSResID resIDs, out string buf ){
		buf = "";
		if( ctrl == null ) return false;
		string buf2 = "";
		// The output order of the edit and button lines follows the order in which GetFields
		// returns the fields.
		System.Reflection.FieldInfo[] fis = typeof( UpDownBase ).GetFields( System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public );
		foreach( System.Reflection.FieldInfo fi in fis ){
			if( fi.FieldType.Name == "UpDownEdit" || fi.FieldType.Name == "UpDownTextBox" ){
				TextBox edit = fi.GetValue( ctrl ) as TextBox;
				// A missing or failing part returns false at once, and buf may already hold the
				// other part's text. If neither field type is found, the result is true with an
				// empty buf.
				if( edit == null ) return false;
				if( !CSRCUpDownEdit.Serialize( form, edit, name, resIDs, out buf2 ) ) return false;
				buf += buf2;
			} else if( fi.FieldType.Name == "UpDownButtons" || fi.FieldType.Name == "UpDownSpinner" ){
				Control button = fi.GetValue( ctrl ) as Control;
				if( button == null ) return false;
				if( !CSRCUpDownButton.Serialize( form, button, name, resIDs, out buf2 ) ) return false;
				buf += buf2;
			}
		}
		return true;
	}
}

class CSRCNumericUpDown {
	private const string CRLF = "\r\n";
	static public bool Serialize( Form form, NumericUpDown ctrl, string name, CSResID resIDs, out string buf ){
		buf = "";
		if( ctrl == null ) return false;
		// Numeric and domain up-downs share one path, so both produce an edit line and a button
		// line.
		return CSRCUpDownBase.Serialize( form, ctrl, name, resIDs, out buf );
	}
}

class CSRCDomainUpDown {
	private const string CRLF = "\r\n";
	static public bool Serialize( Form form, DomainUpDown ctrl, string name, CSResID resIDs, out string buf ){
		buf = "";
		if( ctrl == null ) return false;
		return CSRCUpDownBase.Serialize( form, ctrl, name, resIDs, out buf );
	}
}

}
