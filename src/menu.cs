/*
 * Writes MENU resource text from WinForms menu strips. SerializeMenuStrip registers an IDR_ id and
 * opens the MENU block. For a context menu, it wraps the items in one extra POPUP named after the
 * strip. It passes each top-level item to CSRCToolStripMenuItem.Serialize at depth 1, which
 * recurses into drop-down items one level deeper each time. Items that fail to serialize are
 * skipped rather than aborting the menu.
 */
using System.Windows.Forms;
using rcsharp.RES;

namespace rcsharp{
class CSRCToolStrip {
	private const string CRLF = "\r\n";
	/**
	*	ToolStripMenuItem、ToolStripButton
	*	@strip	ToolStrip
	*/
	static public bool Serialize( ToolStrip strip, string name, CSResID resIDs, out string buf ){
		buf = "";
		// Only context menus and menu strips are accepted; any other ToolStrip, such as a toolbar,
		// gives false.
		ContextMenuStrip ctmenu = strip as ContextMenuStrip; 
		if( ctmenu != null ){
			return SerializeMenuStrip( strip, name, resIDs, out buf );
		} else {
			MenuStrip menu = strip as MenuStrip;
			if( menu != null ){
				return SerializeMenuStrip( strip, name, resIDs, out buf );
			}
		}
		return false;
	}
	/// <summary>
	/// メニュー部分のシリアライズを行う
	/// </summary>
	/// <param name="strip">menu</param>
	/// <param name="name">menu name</param>
	/// <param name="resIDs">menu resource ids</param>
	/// <param name="buf">出力バッファ</param>
	/// <returns>true if success.</returns>
	static public bool SerializeMenuStrip( ToolStrip strip, string name, CSResID resIDs, out string buf ){
		buf = "";
		// An empty strip returns false before any id is registered, so no empty MENU block is
		// written.
		if( strip.Items.Count == 0 ) return false;

		string id = CSResID.MakeIDString( "IDR_", name );
		resIDs.Add( id );

		ContextMenuStrip ctmenu = strip as ContextMenuStrip; 
		string tab = "    ";

		buf += id + " MENU";
		buf += CRLF;
		buf += "BEGIN";
		buf += CRLF;
		// context menu 
		if( ctmenu != null ){
			// ポップアップ開始
			buf += tab;
			buf += "POPUP ";
			// The popup label is the strip's Name, written without escaping.
			buf += "\"" + ctmenu.Name + "\"";
			buf += CRLF;
			buf += tab;
			buf += "BEGIN";
			buf += CRLF;
		}
		foreach( ToolStripItem item in strip.Items ){
			string buf2 = "";
			if( CSRCToolStripMenuItem.Serialize( item, 1, resIDs, out buf2 ) ){
				buf += buf2;
			}
		}

		// context menu 
		if( ctmenu != null ){
			// ポップアップ終了
			buf += tab;
			buf += "END";
			buf += CRLF;
		} 

		buf += "END";
		buf += CRLF;
		buf += CRLF;
		return true;
	}
}

/// <summary>
/// Context Menu Serializer.
/// </summary>
class CSRCContextMenuStrip {
	private const string CRLF = "\r\n";
	static public bool Serialize( ContextMenuStrip menu, string name, CSResID resIDs, out string buf ){
		return CSRCToolStrip.SerializeMenuStrip( menu, name, resIDs, out buf );
	}
}

class CSRCMenuStrip {
	private const string CRLF = "\r\n";
	static public bool Serialize( MenuStrip menu, string name, CSResID resIDs, out string buf ){
		return CSRCToolStrip.SerializeMenuStrip( menu, name, resIDs, out buf );
	}
}

class CSRCToolStripMenuItem {
	private const string CRLF = "\r\n";
	static public bool Serialize( ToolStripItem dropItem, int depth, CSResID resIDs, out string buf ){
		buf = "";
		if( dropItem == null ) return false;
		string tab = "";
		// Indentation is four spaces per depth, so top-level items at depth 1 sit one step inside
		// the MENU block.
		for( int i = 0; i < depth; i++ ){ tab += "    "; }
		// check separator. 
		ToolStripSeparator sep = dropItem as ToolStripSeparator; 
		if( sep != null ){
			buf += tab;
			buf += "MENUITEM SEPARATOR";
			buf += CRLF;
		} else {
			// checkmenuitem、toolstripmenuitem
			ToolStripMenuItem menu = dropItem as ToolStripMenuItem;
			// Anything that is neither a separator nor a ToolStripMenuItem returns false, and the
			// caller skips it.
			if( menu == null ) return false;
			// Ｍｅｎｕ ＩＴｅｍ ｏｒ ＰＯＰＵＰ 
			if( menu.DropDownItems.Count == 0 ){
				// Ｍｅｎｕ ＩＴｅｍ
				buf += tab;
				buf += "MENUITEM ";
				// Image-only items get no caption, which produces a bare MENUITEM IDM_ line.
				if( menu.DisplayStyle == ToolStripItemDisplayStyle.Text || menu.DisplayStyle == ToolStripItemDisplayStyle.ImageAndText ){
					buf += "\"" + CSRCFileStream.Escape( menu.Text );
					if( menu.ShowShortcutKeys && menu.ShortcutKeys != Keys.None ){
						string str = menu.ShortcutKeyDisplayString;
						// Without a custom display string, the shortcut text is rebuilt from the
						// keys: Control+Shift+D5 becomes Ctrl+Shift+5, because the leading D of
						// digit key names is stripped.
						if( str == null || str.Length == 0 ){
							Keys key = menu.ShortcutKeys;
							if( ( key & Keys.Control ) == Keys.Control ){
								str += "Ctrl+";
								key = key - ( int ) Keys.Control;
							}
							if( ( key & Keys.Shift ) == Keys.Shift ){
								str += "Shift+";
								key = key - ( int ) Keys.Shift;
							}
							if( ( key & Keys.Alt ) == Keys.Alt ){
								str += "Alt+";
								key = key - ( int ) Keys.Alt;
							}
							if( key >= Keys.D0 && key <= Keys.D9 ){
								str += key.ToString().Substring( 1 );
							} else {
								str += key.ToString();
							}
						}
						// The caption and the shortcut are separated by a backslash-t escape
						// inside the RC string.
						buf += "\\t" + CSRCFileStream.Escape( str );
					}
					buf += "\",    ";
				}
				string resID = CSResID.MakeIDString( "IDM_", menu.Name );
				resIDs.Add( resID );
				buf += resID;
				buf += CRLF;
			} else {
				// ポップアップ開始
				buf += tab;
				buf += "POPUP ";
				// Popups carry only text; IDM_ ids are registered for leaf items only, not for
				// popups.
				buf += "\"" + CSRCFileStream.Escape( menu.Text ) + "\"";
				buf += CRLF;
				buf += tab;
				buf += "BEGIN";
				buf += CRLF;
				foreach( ToolStripItem item in menu.DropDownItems ){
					string buf2 = "";
					if( Serialize( item, depth + 1, resIDs, out buf2 ) ){
						buf += buf2;
					}
				}
				// ポップアップ終了
				buf += tab;
				buf += "END";
				buf += CRLF;
			}
		}
		return true;
	}
}
}
