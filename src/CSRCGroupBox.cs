/*
 * Writes a GROUPBOX line for one GroupBox. The line carries its escaped Text in quotes, the low 16
 * bits of its live window style read as button-style names, and NOT WS_VISIBLE when the box is
 * hidden. The ID is registered in resIDs before the line is built.
 */
using System.Windows.Forms;
using win32;

namespace rcsharp
{
   class CSRCGroupBox
   {
      private const string CRLF = "\r\n";

      // Control:GroupBox
      public static bool Serialize( Form form, GroupBox ctrl, string name, CSResID resIDs, out string buf )
      {
         buf = "";

         if( null == ctrl )
            return false;

         string strID = CSResID.MakeIDString( "IDC_", name );

         //--------------------------------------------------------------------------
         //                               STYLE
         //--------------------------------------------------------------------------
         API.BS buttonStyle = ( API.BS )( API.GetWindowLong( ctrl, API.GWL.GWL_STYLE ) & 0xFFFF );
         // Unlike the button serializer, this one keeps the low four style bits.
         string notStyle = CSRCWindow.GetNotStyleString( ctrl );

         resIDs.Add( strID );

         string text = "\"" + CSRCFileStream.Escape( ctrl.Text ) + "\"";

         buf += CSRCDialog.MakeScriptString( form, CSRCFileStream.DLGSCRIPTTYPE.GROUPBOX
            , ctrl, text, strID, CSRCWindow.MakeStyleString( buttonStyle.ToString(), notStyle ) );
         buf += CRLF;

         return true;
      }
   }
}
