/*
 * Splits the TreeView's live style into its low 16 tree bits and the RES.WS.MASK window part. It
 * joins both sets of names through MakeStyleString and lets CSRCControl.Serialize write them under
 * the class SysTreeView32.
 */
using System.Windows.Forms;
using win32;

namespace rcsharp
{
   class CSRCTreeView
   {
      private const string CRLF = "\r\n";
      public static bool Serialize( Form form, TreeView ctrl, string name, CSResID resIDs, out string buf )
      {
         buf = "";

         if( null == ctrl )
            return false;

         RES.WS style = ( RES.WS )API.GetWindowLong( ctrl, API.GWL.GWL_STYLE );
         API.TVS internal_style = ( API.TVS )( ( long )style & 0xFFFF );

         style &= RES.WS.MASK;

         string strStyle = CSRCWindow.MakeStyleString( internal_style.ToString(), style.ToString() );

         return CSRCControl.Serialize( form, ctrl, name, resIDs, "SysTreeView32", strStyle, out buf );
      }
   }
}
