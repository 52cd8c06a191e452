/*
 * Produces the whole dialog resource text for one form. Serialize emits, in order, the IDD header
 * with the form size in dialog units, then STYLE, CAPTION, an optional MENU, FONT and a BEGIN/END
 * block; an exception in any of these steps empties buf and yields false. GetControlsString walks
 * the form's fields by reflection and hands each control to its per-type serializer. Every step
 * that creates an ID appends it to the shared resIDs. The two MakeScriptString overloads are the
 * line builders that per-control serializers call: one puts the coordinates before the style, the
 * other puts a quoted class name and the style before the coordinates.
 */
using System;
using System.Windows.Forms;
using Common;
using System.Drawing;
using win32;
using System.Reflection;

namespace rcsharp
{
   class CSRCDialog
   {
      private const string CRLF = "\r\n";

      public static bool Serialize( Form form, CSResID resIDs, out string buf )
      {
         buf = "";

         if( null == form )
            return false;

         // The sections are concatenated in resource-script order. The catch does not remove IDs
         // that earlier steps have already added to resIDs.
         try
         {
            buf += GetIDDLineString( form, resIDs );
            buf += GetStyleString( form );
            buf += GetCaptionString( form );
            buf += GetMenuString( form );
            buf += GetFontString( form );
            buf += GetControlsString( form, resIDs );
            buf += CRLF; //End of dialog resource
         }
         catch
         {
            buf = "";
            return false;
         }

         return true;
      }

      //*****************************************************************************************
      //--------------------------------------IDD_<Dlg name>-------------------------------------
      //*****************************************************************************************
      private static string GetIDDLineString( Form form, CSResID resIDs )
      {
         // The dialog ID comes from the form's runtime type name, not from its Name property, so
         // every instance of one form class gives MakeIDString the same input.
         string dlgName = form.GetType().Name;
         string id = CSResID.MakeIDString( "IDD_", dlgName );

         resIDs.Add( id );
         // The header has the form "ID DIALOGEX 0, 0, width, height": the position is fixed at
         // zero, and the form's outer Width and Height are converted to dialog units against this
         // same form.
         id += " DIALOGEX 0, 0, ";
         id += CSRCFileStream.DLUX( form.Width, form );
         id += ", ";
         id += CSRCFileStream.DLUY( form.Height, form );
         id += CRLF;

         return id;
      }

      //*****************************************************************************************
      //------------------------------------------STYLE------------------------------------------
      //*****************************************************************************************
      private static string GetStyleString( Form form )
      {
         string str = "STYLE ";
         // The style is read once. Its low 16 bits are reinterpreted as DS flags, and RES.WS.MASK
         // then trims the same value down to the window-style part, so the two parts are printed
         // separately.
         RES.WS styleFromWinAPI = (RES.WS)API.GetWindowLong( form, API.GWL.GWL_STYLE );
         API.DS externalStyle = (API.DS)( ( long )styleFromWinAPI & 0xFFFF );

         styleFromWinAPI &= RES.WS.MASK;

         string wsStr = styleFromWinAPI.ToString();
         // A zero DS part becomes an empty string, so nothing is printed for it.
         string dsStr = externalStyle == 0 ? "" : externalStyle.ToString();

         // The separator follows the WS names only when both parts have text. Commas from
         // multi-name enum strings are then turned into '|', so "A, B" becomes "A| B".
         if( dsStr.Length > 0 && wsStr.Length > 0 )
            wsStr += "| ";

         str += wsStr.Replace( ',', '|' );
         str += dsStr.Replace( ',', '|' );
         str += CRLF;

         return str;
      }

      //*****************************************************************************************
      //----------------------------------------CAPTION------------------------------------------
      //*****************************************************************************************
      private static string GetCaptionString( Form form )
      {
         string str = "CAPTION ";

         str += "\"" + CSRCFileStream.Escape( form.Text ) + "\"";
         str += CRLF;

         return str;
      }

      //*****************************************************************************************
      //-----------------------------------------MENU--------------------------------------------
      //*****************************************************************************************
      private static string GetMenuString( Form form )
      {
         string str = "MENU ";
         string menuName = "";

         // The older Menu property wins over MainMenuStrip. With neither set, an empty string is
         // returned and the dialog gets no MENU line.
         if( null == form.Menu )
         {
            if( null == form.MainMenuStrip )
               return "";
            else
               menuName = form.MainMenuStrip.Name;
         }
         else
            menuName = form.Menu.Name;

         // The MENU line refers to the menu by its Name with the IDR_ prefix.
         str += CSResID.MakeIDString( "IDR_", menuName );
         str += CRLF;

         return str;
      }

      //*****************************************************************************************
      //------------------------------------------FONT-------------------------------------------
      //*****************************************************************************************
      private static string GetFontString( Form form )
      {
         string str = "FONT ";

         // Invariant culture keeps the decimal point a period, so an 8.25-point font prints as
         // 8.25 even where the current culture uses a comma.
         str += form.Font.SizeInPoints.ToString( System.Globalization.CultureInfo.InvariantCulture );
         str += ", \"" + form.Font.Name + "\", ";
         // Weight is reduced to two values, 700 for bold and 400 otherwise, and italic to 1 or 0.
         // The character set is written in hex, so a GdiCharSet of 128 becomes 0x80.
         str += ( form.Font.Bold ? "700" : "400" ) + ", ";
         str += ( form.Font.Italic ? "1" : "0" ) + ", ";
         str += "0x" + form.Font.GdiCharSet.ToString( "X" );
         str += CRLF;

         return str;
      }

      //*****************************************************************************************
      //-------------------------------------CONTROLS--------------------------------------------
      //*****************************************************************************************
      private static string GetControlsString( Form form, CSResID resIDs )
      {
         string str = "BEGIN" + CRLF;

         // Controls are found through the form class's public and non-public instance fields, not
         // through its Controls collection, so a control that has no field is not written.
         // Reflection does not promise any field order, so lines appear in whatever order
         // GetFields returns.
         FieldInfo[] fields = form.GetType().GetFields( BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public );

         foreach( FieldInfo field in fields )
         {
            string scriptStr = "";

            // Fields whose declared type fails the IsBaseType check against Control are skipped
            // before their value is read.
            if( !CSTypeHelper.IsBaseType( field.FieldType, typeof( Control ) ) )
               continue;

            string name = field.Name;
            object ctrl = field.GetValue( form );

            // Menu strips produce neither a control line nor a console message; the main strip is
            // referred to from the MENU line instead.
            if( CSTypeHelper.IsDerived( field.FieldType, typeof( MenuStrip ) ) || CSTypeHelper.IsDerived( field.FieldType, typeof( ContextMenuStrip ) ) )
               continue;

            // Branches test the declared field type, and within each group the more specific
            // subclass is tested first: LinkLabel before Label, and TextBox and RichTextBox before
            // the general TextBoxBase path. A serializer that returns false causes the field to be
            // skipped silently.
            if( CSTypeHelper.IsDerived( field.FieldType, typeof( ButtonBase ) ) )
            {
               if( !CSRCButton.Serialize( form, ( ButtonBase )ctrl, name, resIDs, out scriptStr ) )
                  continue;
            }
            else if( CSTypeHelper.IsDerived( field.FieldType, typeof( ComboBox ) ) )
            {
               if( !CSRCComboBox.Serialize( form, ( ComboBox )ctrl, name, resIDs, out scriptStr ) )
                  continue;
            }
            else if( CSTypeHelper.IsDerived( field.FieldType, typeof( ListBox ) ) )
            {
               if( !CSRCListBox.Serialize( form, ( ListBox )ctrl, name, resIDs, out scriptStr ) )
                  continue;
            }
            else if( CSTypeHelper.IsDerived( field.FieldType, typeof( Label ) ) )
            {
               if( CSTypeHelper.IsDerived( field.FieldType, typeof( LinkLabel ) ) )
               {
                  if( !CSRCLinkLabel.Serialize( form, ( LinkLabel )ctrl, name, resIDs, out scriptStr ) )
                     continue;
               }
               else if( !CSRCLabel.Serialize( form, ( Label )ctrl, name, resIDs, out scriptStr ) )
                  continue;
            }
            else if( CSTypeHelper.IsDerived( field.FieldType, typeof( TextBoxBase ) ) )
            {
               if( CSTypeHelper.IsDerived( field.FieldType, typeof( TextBox ) ) )
               {
                  if( !CSRCTextBox.Serialize( form, ( TextBox )ctrl, name, resIDs, out scriptStr ) )
                     continue;
               }
               else if( CSTypeHelper.IsDerived( field.FieldType, typeof( RichTextBox ) ) )
               {
                  if( !CSRCRichTextBox.Serialize( form, ( RichTextBox )ctrl, name, resIDs, out scriptStr ) )
                     continue;
               }
               else if( !CSRCTextBox.Serialize( form, ( TextBoxBase )ctrl, name, resIDs, out scriptStr ) )
                  continue;
            }
            else if( CSTypeHelper.IsDerived( field.FieldType, typeof( ScrollBar ) ) )
            {
               if( !CSRCScrollBar.Serialize( form, ( ScrollBar )ctrl, name, resIDs, out scriptStr ) )
                  continue;
            }
            else if( CSTypeHelper.IsDerived( field.FieldType, typeof( GroupBox ) ) )
            {
               if( !CSRCGroupBox.Serialize( form, ( GroupBox )ctrl, name, resIDs, out scriptStr ) )
                  continue;
            }
            else if( CSTypeHelper.IsDerived( field.FieldType, typeof( ProgressBar ) ) )
            {
               if( !CSRCProgressBar.Serialize( form, ( ProgressBar )ctrl, name, resIDs, out scriptStr ) )
                  continue;
            }
            else if( CSTypeHelper.IsDerived( field.FieldType, typeof( ListView ) ) )
            {
               if( !CSRCListView.Serialize( form, ( ListView )ctrl, name, resIDs, out scriptStr ) )
                  continue;
            }
            else if( CSTypeHelper.IsDerived( field.FieldType, typeof( TreeView ) ) )
            {
               if( !CSRCTreeView.Serialize( form, ( TreeView )ctrl, name, resIDs, out scriptStr ) )
                  continue;
            }
            else if( CSTypeHelper.IsDerived( field.FieldType, typeof( TabControl ) ) )
            {
               if( !CSRCTabControl.Serialize( form, ( TabControl )ctrl, name, resIDs, out scriptStr ) )
                  continue;
            }
            else if( CSTypeHelper.IsDerived( field.FieldType, typeof( PictureBox ) ) )
            {
               if( !CSRCPictureBox.Serialize( form, ( PictureBox )ctrl, name, resIDs, out scriptStr ) )
                  continue;
            }
            else if( CSTypeHelper.IsDerived( field.FieldType, typeof( TrackBar ) ) )
            {
               if( !CSRCTrackBar.Serialize( form, ( TrackBar )ctrl, name, resIDs, out scriptStr ) )
                  continue;
            }
            else if( CSTypeHelper.IsDerived( field.FieldType, typeof( DateTimePicker ) ) )
            {
               if( !CSRCDateTimePicker.Serialize( form, ( DateTimePicker )ctrl, name, resIDs, out scriptStr ) )
                  continue;
            }
            else if( CSTypeHelper.IsDerived( field.FieldType, typeof( MonthCalendar ) ) )
            {
               if( !CSRCMonthCalendar.Serialize( form, ( MonthCalendar )ctrl, name, resIDs, out scriptStr ) )
                  continue;
            }
            else if( CSTypeHelper.IsDerived( field.FieldType, typeof( Panel ) ) )
            {
               // TabPage derives from Panel and is excluded here. Its scriptStr stays empty, so a
               // TabPage field is reported on the console rather than written as a panel.
               if( !CSTypeHelper.IsDerived( field.FieldType, typeof( TabPage ) ) )
               {
                  if( !CSRCPanel.Serialize( form, ( Panel )ctrl, name, resIDs, out scriptStr ) )
                     continue;
               }
            }
            else if( CSTypeHelper.IsDerived( field.FieldType, typeof( UpDownBase ) ) )
            {
               // An UpDownBase that is neither a NumericUpDown nor a DomainUpDown also leaves
               // scriptStr empty and reaches the console message.
               if( CSTypeHelper.IsDerived( field.FieldType, typeof( NumericUpDown ) ) )
               {
                  if( !CSRCNumericUpDown.Serialize( form, ( NumericUpDown )ctrl, name, resIDs, out scriptStr ) )
                     continue;
               }
               else if( CSTypeHelper.IsDerived( field.FieldType, typeof( DomainUpDown ) ) )
               {
                  if( !CSRCDomainUpDown.Serialize( form, ( DomainUpDown )ctrl, name, resIDs, out scriptStr ) )
                     continue;
               }
            }

            // An empty scriptStr means no branch wrote anything, so the type is only reported.
            // Fields whose serializer returned false never reach this check.
            if( 0 == scriptStr.Length )
               CSConsole.WriteLine( field.FieldType.Name + " is not support." );
            else
               str += scriptStr;
         }

         // The block closes with END and a blank line, and Serialize then adds one more CRLF after
         // it.
         str += "END" + CRLF;
         str += CRLF;

         return str;
      }

      /// <summary>
      /// Builds a statement of the form "KEYWORD text, ID, x,y,w,h, style". The position is made
      /// relative to the form, and each coordinate is converted to dialog units against that form.
      /// </summary>
      public static string MakeScriptString( Form form, CSRCFileStream.DLGSCRIPTTYPE type, Control ctrl, string text, string strID, string style )
      {
         int x, y;

         CSRCFileStream.GetFormRelativePosition( form, ctrl, out x, out y );
         string str = type.ToString();

         // The keyword is padded with spaces to 16 characters so that statements line up. A
         // five-character LTEXT gets 11 spaces, and a longer keyword is left unchanged.
         while( str.Length < 16 )
            str += " ";

         // Text is left out when it is null or empty, so callers that pass null start straight
         // with the ID. Callers that pass quoted text always include it.
         if( text != null && text.Length > 0 )
         {
            str += text;
            str += ", ";
         }

         str += strID;
         str += ", ";
         str += CSRCFileStream.DLUX( x, form );
         str += ",";
         str += CSRCFileStream.DLUY( y, form );
         str += ",";
         str += CSRCFileStream.DLUX( ctrl.Width, form );
         str += ",";
         str += CSRCFileStream.DLUY( ctrl.Height, form );

         // The style comes last and only when it is non-empty, so a control with no style text
         // ends at its height.
         if( style != null && style.Length > 0 )
         {
            str += ", ";
            str += style;
         }

         return str;
      }
      
      /// <summary>
      /// Same builder with a different layout: text, ID, quoted class name, style, then x,y,w,h.
      /// Here the style sits before the coordinates, and each optional part brings its own trailing
      /// comma and space.
      /// </summary>
      public static string MakeScriptString( Form form, CSRCFileStream.DLGSCRIPTTYPE type, Control ctrl, string text, string strID, string classname, string style )
      {
         int x, y;

         CSRCFileStream.GetFormRelativePosition( form, ctrl, out x, out y );
         string str = type.ToString();

         while( str.Length < 16 )
            str += " ";

         if( text != null && text.Length > 0 )
         {
            str += text;
            str += ", ";
         }

         str += strID;
         str += ", ";

         // A null or empty class name is dropped together with its quotes and separator.
         if( classname != null && classname.Length > 0 )
         {
            str += "\"";
            str += classname;
            str += "\"";
            str += ", ";
         }

         if( style != null && style.Length > 0 )
         {
            str += style;
            str += ", ";
         }

         str += CSRCFileStream.DLUX( x, form );
         str += ",";
         str += CSRCFileStream.DLUY( y, form );
         str += ",";
         str += CSRCFileStream.DLUX( ctrl.Width, form );
         str += ",";
         str += CSRCFileStream.DLUY( ctrl.Height, form );

         return str;
      }
   }
}
