/*
 * Writes a LISTBOX line with no text for one ListBox. It registers the ID in resIDs and turns the
 * live window style into list-box style names, adding NOT WS_VISIBLE when the control is hidden.
 */
using System.Windows.Forms;
using win32;

namespace rcsharp
{
   class CSRCListBox
   {
      private const string CRLF = "\r\n";

      // Control:ListBox
      public static bool Serialize( Form form, ListBox ctrl, string name, CSResID resIDs, out string buf )
      {
         buf = "";

         if( null == ctrl )
            return false;

         string strID = CSResID.MakeIDString( "IDC_", name );

         //--------------------------------------------------------------------------
         //                               STYLE
         //--------------------------------------------------------------------------
         API.LBS listBoxStyle = ( API.LBS )( API.GetWindowLong( ctrl, API.GWL.GWL_STYLE ) & 0xA10FFF );
         // The style above keeps only the bits set in 0xA10FFF rather than the low 16 bits, so
         // some bits above bit 15 can appear in the names.
         string notStyle = CSRCWindow.GetNotStyleString( ctrl );

         resIDs.Add( strID );
         buf += CSRCDialog.MakeScriptString( form, CSRCFileStream.DLGSCRIPTTYPE.LISTBOX
            , ctrl, null, strID, CSRCWindow.MakeStyleString( listBoxStyle.ToString(), notStyle ) );
         buf += CRLF;

         return true;
      }
   }
}
