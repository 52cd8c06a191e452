/*
 * Holds helpers shared by the control serializers: one builds the NOT-style text for a hidden
 * control, the other joins style strings.
 */
using System;
using System.Windows.Forms;
using Common;
using win32;

namespace rcsharp
{
   class CSRCWindow
   {
      public static string GetNotStyleString( Control ctrl )
      {
         string str = "";

         // Control.Visible reports false while the control's parent is not shown, so controls on a
         // form that is not displayed are also written as NOT WS_VISIBLE.
         if( !(ctrl.Visible) )
         {
            str += "NOT WS_VISIBLE";
         }
         
         return str;
      }

      public static string MakeStyleString( params string[] style )
      {
         string str = "";

         foreach( string s in style )
         {
            if( null != s && s.Length > 0 )
            {
               if( str.Length > 0 )
               {
                  str += "| ";
               }
               str += s;
            }
         }

         // Non-empty parts are joined with "| ", and commas from enum names become '|'. Given "A,
         // B" and "NOT WS_VISIBLE", the result is "A| B| NOT WS_VISIBLE".
         return str.Replace( ',', '|' );
      }
   }
}
