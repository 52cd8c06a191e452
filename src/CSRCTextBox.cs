/*
 * Writes an EDITTEXT line for a TextBoxBase: plain text boxes, and text-box types that the dialog
 * code does not otherwise match. The low 16 style bits become edit-style names, and the NOT part
 * comes from CSRCTexBoxBase.
 */
using System.Windows.Forms;
using win32;

namespace rcsharp
{
   class CSRCTextBox
   {
      private const string CRLF = "\r\n";

      // TextBox|TextBoxBase|RichTextBox
      public static bool Serialize( Form form, TextBoxBase ctrl, string name, CSResID resIDs, out string buf )
      {
         buf = "";

         if( null == ctrl )
            return false;

         string strID = CSResID.MakeIDString( "IDC_", name );
         
         //--------------------------------------------------------------------------
         //                               STYLE
         //--------------------------------------------------------------------------
         API.ES textBoxStyle = ( API.ES )( API.GetWindowLong( ctrl, API.GWL.GWL_STYLE ) & 0xFFFF );
         // For a hidden, borderless box this gives "NOT WS_VISIBLE| NOT WS_BORDER", which is
         // joined after the edit-style names.
         string notStyle = CSRCTexBoxBase.GetNotStyleString( ctrl );

         resIDs.Add( strID );
         buf += CSRCDialog.MakeScriptString( form, CSRCFileStream.DLGSCRIPTTYPE.EDITTEXT
            , ctrl, null, strID, CSRCWindow.MakeStyleString( textBoxStyle.ToString(), notStyle ) );
         buf += CRLF;

         return true;
      }
   }
}
