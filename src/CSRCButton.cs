/*
 * Turns one button-like Windows Forms control into a single dialog-script line. Serialize reads
 * the live window style, adds a horizontal alignment flag taken from TextAlign and registers the
 * control's ID in resIDs. It then picks the statement keyword from the control's runtime type and
 * hands everything to CSRCDialog.MakeScriptString. For a null control, or a type that is not
 * Button, CheckBox or RadioButton, it returns false with an empty buf.
 */
using System.Windows.Forms;
using System.Drawing;
using Common;
using win32;

namespace rcsharp
{
   class CSRCButton
   {
      private const string CRLF = "\r\n";

      public static bool Serialize( Form form, ButtonBase ctrl, string name, CSResID resIDs, out string buf )
      {
         buf = "";

         if( null == ctrl )
            return false;

         string strID = CSResID.MakeIDString( "IDC_", name );

         //--------------------------------------------------------------------------
         //                               STYLE
         //--------------------------------------------------------------------------
         API.BS buttonStyle = ( API.BS )( API.GetWindowLong( ctrl, API.GWL.GWL_STYLE ) & 0xFFF0 );

         // The mask 0xFFF0 above drops the low four style bits and everything above bit 15, and
         // the keyword chosen below names the kind of button instead. Each of the nine
         // ContentAlignment values then adds one horizontal flag: MiddleCenter, for example, gives
         // BS_CENTER.
         switch( ctrl.TextAlign )
         {
            case ContentAlignment.TopCenter:
            case ContentAlignment.MiddleCenter:
            case ContentAlignment.BottomCenter:
               buttonStyle |= API.BS.BS_CENTER;
               break;
            case ContentAlignment.TopRight:
            case ContentAlignment.MiddleRight:
            case ContentAlignment.BottomRight:
               buttonStyle |= API.BS.BS_RIGHT;
               break;
            case ContentAlignment.TopLeft:
            case ContentAlignment.MiddleLeft:
            case ContentAlignment.BottomLeft:
               buttonStyle |= API.BS.BS_LEFT;
               break;
         }

         string notStyle = CSRCWindow.GetNotStyleString( ctrl );

         // The ID is registered before the type check, so a control that is rejected below still
         // leaves its ID in resIDs.
         resIDs.Add( strID );

         CSRCFileStream.DLGSCRIPTTYPE dlgScriptType = CSRCFileStream.DLGSCRIPTTYPE.UNKOWN;

         if( CSTypeHelper.IsDerived( ctrl.GetType(), typeof( Button ) ) )
         {
            // A Button that is the form's AcceptButton becomes the default push button, and any
            // other Button becomes a plain one.
            if( form.AcceptButton == ctrl )
            {
               dlgScriptType = CSRCFileStream.DLGSCRIPTTYPE.DEFPUSHBUTTON;
            }
            else
            {
               dlgScriptType = CSRCFileStream.DLGSCRIPTTYPE.PUSHBUTTON;
            }
         }
         else if( CSTypeHelper.IsDerived( ctrl.GetType(), typeof( CheckBox ) ) )
         {
            dlgScriptType = CSRCFileStream.DLGSCRIPTTYPE.CHECKBOX;
         }
         else if( CSTypeHelper.IsDerived( ctrl.GetType(), typeof( RadioButton ) ) )
         {
            dlgScriptType = CSRCFileStream.DLGSCRIPTTYPE.RADIOBUTTON;
         }
         else
            return false;

         // The text is always quoted, so an empty Text still gives two characters and
         // MakeScriptString writes it.
         string text = "\"" + CSRCFileStream.Escape( ctrl.Text ) + "\"";

         buf += CSRCDialog.MakeScriptString( form, dlgScriptType, ctrl, text, strID
            , CSRCWindow.MakeStyleString( buttonStyle.ToString(), notStyle ) );
         buf += CRLF;

         return true;
      }
   }
}
