/*
 * Builds the style string for a ProgressBar and passes it, with the class name msctls_progress32,
 * to CSRCControl.Serialize, which fills buf and gives the result. Only the low four bits of the
 * live style are read as progress-bar flags, and RES.WS.MASK keeps the window part.
 */
using System;
using System.Windows.Forms;
using win32;

namespace rcsharp
{
   class CSRCProgressBar
   {
      private const string CRLF = "\r\n";

      public static bool Serialize( Form form, ProgressBar ctrl, string name, CSResID resIDs, out string buf )
      {
         buf = "";

         if( null == ctrl )
            return false;

         //--------------------------------------------------------------------------
         //                               STYLE
         //--------------------------------------------------------------------------
         RES.WS style = ( RES.WS )API.GetWindowLong( ctrl, API.GWL.GWL_STYLE );
         API.PBS internal_style = ( API.PBS )( ( long )style & 0xF );

         style &= RES.WS.MASK;

         string strStyle = "";

         // Each part is written only when it is non-zero, and the separator only when both are.
         // Internal names "A, B" and a WS name "C" therefore give "A| B| C".
         if( internal_style != 0 )
            strStyle += internal_style.ToString().Replace( ',', '|' );

         if( style != 0 )
         {
            if( internal_style != 0 )
               strStyle += "| ";
            strStyle += style.ToString().Replace( ',', '|' );
         }

         return CSRCControl.Serialize( form, ctrl, name, resIDs, "msctls_progress32", strStyle, out buf );
      }
   }
}
