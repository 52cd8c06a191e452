/*
 * Builds the style string for a ListView and passes it, with the class name SysListView32, to
 * CSRCControl.Serialize, which fills buf and gives the result. The live style is split into its
 * low 16 list-view bits and the window part kept by RES.WS.MASK.
 */
using System;
using System.Windows.Forms;
using win32;

namespace rcsharp
{
   class CSRCListView
   {
      private const string CRLF = "\r\n";

      public static bool Serialize( Form form, ListView ctrl, string name, CSResID resIDs, out string buf )
      {
         buf = "";

         if( null == ctrl )
            return false;

         //--------------------------------------------------------------------------
         //                               STYLE
         //--------------------------------------------------------------------------
         RES.WS style = ( RES.WS )API.GetWindowLong( ctrl, API.GWL.GWL_STYLE );
         API.LVS internal_style = ( API.LVS )( ( long )style & 0xFFFF );

         style &= RES.WS.MASK;

         string strStyle = "";

         // The list-view part is written only when it differs from LVS_ICON, and "| " only when
         // both parts are written. A view whose low bits equal LVS_ICON and whose WS part is zero
         // gets an empty style string.
         if( internal_style != API.LVS.LVS_ICON )
            strStyle += internal_style.ToString().Replace( ',', '|' );

         if( style != 0 )
         {
            if( internal_style != API.LVS.LVS_ICON )
               strStyle += "| ";
            strStyle += style.ToString().Replace( ',', '|' );
         }

         return CSRCControl.Serialize( form, ctrl, name, resIDs, "SysListView32", strStyle, out buf );
      }
   }
}
