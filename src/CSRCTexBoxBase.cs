/*
 * Builds the NOT-style text for text boxes. It takes the hidden-control result and appends NOT
 * WS_BORDER when BorderStyle is None, putting "| " between the two when both apply.
 */
using System.Windows.Forms;
using win32;

namespace rcsharp
{
   class CSRCTexBoxBase
   {
      public static string GetNotStyleString( TextBoxBase ctrl )
      {
         string str = CSRCWindow.GetNotStyleString( ctrl );

         if( ctrl.BorderStyle == BorderStyle.None )
         {
            if( str.Length > 0 )
               str += "| ";
         
            str += "NOT WS_BORDER";
         }
         
         return str;
      }
   }
}
