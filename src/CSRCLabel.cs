/*
 * Writes an LTEXT line for one Label. The low 16 bits of its window style become static-control
 * style names, a hidden label adds NOT WS_VISIBLE, and the quoted, escaped Text comes before the
 * ID.
 */
using System.Windows.Forms;
using win32;

namespace rcsharp
{
   class CSRCLabel
   {
      private const string CRLF = "\r\n";

      // Control:Label
      public static bool Serialize( Form form, Label ctrl, string name, CSResID resIDs, out string buf )
      {
         buf = "";

         if( null == ctrl )
            return false;

         string strID = CSResID.MakeIDString( "IDC_", name );
         
         //--------------------------------------------------------------------------
         //                               STYLE
         //--------------------------------------------------------------------------
         API.SS labelStyle = ( API.SS )( API.GetWindowLong( ctrl, API.GWL.GWL_STYLE )&0xFFFF );
         // Every bit that is set in SS_OWNERDRAW is cleared before the names are produced, so none
         // of those bits reach the script.
         labelStyle &= ~API.SS.SS_OWNERDRAW;

         string notStyle = CSRCWindow.GetNotStyleString( ctrl );

         resIDs.Add( strID );

         string text = "\"" + CSRCFileStream.Escape( ctrl.Text ) + "\"";

         buf += CSRCDialog.MakeScriptString( form, CSRCFileStream.DLGSCRIPTTYPE.LTEXT
            , ctrl, text, strID, CSRCWindow.MakeStyleString( labelStyle.ToString(), notStyle ) );
         buf += CRLF;

         return true;
      }
   }
}
