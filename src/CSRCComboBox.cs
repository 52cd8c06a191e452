/*
 * Writes a COMBOBOX line for one ComboBox. The low 16 bits of its live window style become the
 * style names, a hidden control adds NOT WS_VISIBLE, and its ID is registered in resIDs. No text
 * is passed, so the line goes straight from the keyword to the ID.
 */
using System.Windows.Forms;
using win32;

namespace rcsharp
{
   class CSRCComboBox
   {
      private const string CRLF = "\r\n";

      // Control:ComboBox
      public static bool Serialize( Form form, ComboBox ctrl, string name, CSResID resIDs, out string buf )
      {
         buf = "";

         if( null == ctrl )
            return false;

         string strID = CSResID.MakeIDString( "IDC_", name );

         //--------------------------------------------------------------------------
         //                               STYLE
         //--------------------------------------------------------------------------
         API.CBS comboStyle = ( API.CBS )( API.GetWindowLong( ctrl, API.GWL.GWL_STYLE ) &0xFFFF );
         string notStyle = CSRCWindow.GetNotStyleString( ctrl );

         resIDs.Add( strID );
         buf += CSRCDialog.MakeScriptString( form, CSRCFileStream.DLGSCRIPTTYPE.COMBOBOX
            , ctrl, null, strID, CSRCWindow.MakeStyleString( comboStyle.ToString(), notStyle ) );
         buf += CRLF;

         return true;
      }
   }
}
