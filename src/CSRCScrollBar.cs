/*
 * Writes a SCROLLBAR line with no text for one ScrollBar. The low 16 bits of its live style become
 * scroll-bar style names, a hidden bar adds NOT WS_VISIBLE, and its ID is added to resIDs before
 * the line is built.
 */
using System.Windows.Forms;
using win32;

namespace rcsharp
{
   class CSRCScrollBar
   {
      private const string CRLF = "\r\n";
      public static bool Serialize( Form form, ScrollBar ctrl, string name, CSResID resIDs, out string buf )
      {
         buf = "";

         if( null == ctrl )
            return false;

         string strID = CSResID.MakeIDString( "IDC_", name );

         //--------------------------------------------------------------------------
         //                               STYLE
         //--------------------------------------------------------------------------
         API.SBS scrollbarStyle = ( API.SBS )( API.GetWindowLong( ctrl, API.GWL.GWL_STYLE ) & 0xFFFF );
         string notStyle = CSRCWindow.GetNotStyleString( ctrl );

         resIDs.Add( strID );
         buf += CSRCDialog.MakeScriptString( form, CSRCFileStream.DLGSCRIPTTYPE.SCROLLBAR
            , ctrl, null, strID, CSRCWindow.MakeStyleString( scrollbarStyle.ToString(), notStyle ) );
         buf += CRLF;

         return true;
      }
   }
}
