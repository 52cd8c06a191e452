/*
 * Builds a window with one of each common WinForms control at fixed pixel bounds, plus a menu
 * strip and a context menu whose items carry shortcut keys. Place sets a control's text and bounds
 * and adds it to the form. Item names a menu item and sets its shortcut. The conversion tests read
 * this form and expect each control, menu item and shortcut to appear in the .rc.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SampleForms
{
	public class MainForm : Form
	{
		Button okButton = new Button();
		/// <summary>
		/// The field has the name of the predefined IDOK, so the tests expect its line to use IDOK
		/// itself and the header to hold no #define for it.
		/// </summary>
		Button IDOK = new Button();
		CheckBox checkBox1 = new CheckBox();
		RadioButton radioButton1 = new RadioButton();
		ComboBox comboBox1 = new ComboBox();
		ListBox listBox1 = new ListBox();
		Label label1 = new Label();
		LinkLabel linkLabel1 = new LinkLabel();
		TextBox textBox1 = new TextBox();
		RichTextBox richTextBox1 = new RichTextBox();
		HScrollBar hScrollBar1 = new HScrollBar();
		GroupBox groupBox1 = new GroupBox();
		ProgressBar progressBar1 = new ProgressBar();
		ListView listView1 = new ListView();
		TreeView treeView1 = new TreeView();
		TabControl tabControl1 = new TabControl();
		PictureBox pictureBox1 = new PictureBox();
		TrackBar trackBar1 = new TrackBar();
		DateTimePicker dateTimePicker1 = new DateTimePicker();
		MonthCalendar monthCalendar1 = new MonthCalendar();
		Panel panel1 = new Panel();
		MenuStrip menuStrip1 = new MenuStrip();
		ContextMenuStrip contextMenuStrip1 = new ContextMenuStrip();

		public MainForm()
		{
			Text = "Main";
			ClientSize = new Size( 480, 420 );
			Place( okButton, "OK", 10, 30, 80, 24 );
			Place( IDOK, "Close", 100, 30, 80, 24 );
			Place( radioButton1, "Radio", 10, 60, 100, 24 );
			Place( comboBox1, "", 120, 60, 100, 24 );
			Place( listBox1, "", 230, 60, 100, 60 );
			Place( label1, "Name", 10, 130, 100, 20 );
			Place( linkLabel1, "Link", 120, 130, 100, 20 );
			Place( textBox1, "", 230, 130, 100, 20 );
			Place( richTextBox1, "", 340, 130, 100, 40 );
			Place( hScrollBar1, "", 10, 180, 200, 17 );
			Place( groupBox1, "Group", 220, 180, 200, 60 );
			Place( progressBar1, "", 10, 250, 200, 20 );
			Place( listView1, "", 220, 250, 100, 60 );
			Place( treeView1, "", 330, 250, 100, 60 );
			Place( tabControl1, "", 10, 280, 200, 40 );
			Place( pictureBox1, "", 440, 30, 16, 16 );
			Place( trackBar1, "", 10, 330, 200, 40 );
			Place( dateTimePicker1, "", 220, 330, 120, 20 );
			Place( monthCalendar1, "", 350, 200, 100, 100 );
			Place( panel1, "", 220, 360, 100, 40 );
			// The check box goes inside the group box, so its Location is relative to the group at
			// (220, 180). The tests expect its dialog coordinates to exceed the group's.
			checkBox1.Text = "Check";
			checkBox1.Location = new Point( 20, 24 );
			groupBox1.Controls.Add( checkBox1 );
			tabControl1.TabPages.Add( "General" );
			// Logo makes a new Bitmap on each read, so this picture can only be matched to
			// IDB_LOGO by comparing pixels, as GetResourceName does.
			pictureBox1.Image = Properties.Resources.Logo;
			// The label has the same x and width as radioButton1 but a 16-point bold font, and the
			// tests expect both to get the same dialog units.
			label1.Font = new Font( Font.FontFamily, 16, FontStyle.Bold );
			AcceptButton = okButton;

			ToolStripMenuItem file = new ToolStripMenuItem( "&File" );
			file.DropDownItems.Add( Item( "&Open", "openMenuItem", Keys.Control | Keys.O ) );
			// Keys.D1 is expected to come out as the key "1", shown as Ctrl+Shift+1 in the item
			// text.
			file.DropDownItems.Add( Item( "Save &As", "saveAsMenuItem", Keys.Control | Keys.Shift | Keys.D1 ) );
			file.DropDownItems.Add( new ToolStripSeparator() );
			file.DropDownItems.Add( Item( "&Refresh", "refreshMenuItem", Keys.F5 ) );
			menuStrip1.Name = "menuStrip1";
			ToolStripMenuItem edit = new ToolStripMenuItem( "&Edit" );
			edit.DropDownItems.Add( Item( "&Copy", "editCopyMenuItem", Keys.Control | Keys.C ) );
			menuStrip1.Items.Add( file );
			menuStrip1.Items.Add( edit );
			Controls.Add( menuStrip1 );
			MainMenuStrip = menuStrip1;
			contextMenuStrip1.Name = "contextMenuStrip1";
			// Ctrl+C repeats the edit menu's shortcut, and the tests expect it only once in the
			// accelerator table.
			contextMenuStrip1.Items.Add( Item( "&Copy", "copyMenuItem", Keys.Control | Keys.C ) );
			contextMenuStrip1.Items.Add( Item( "&Delete", "deleteMenuItem", Keys.Delete ) );
			// A bare letter with no modifier, expected as "N" with VIRTKEY only.
			contextMenuStrip1.Items.Add( Item( "&Next", "nextMenuItem", Keys.N ) );
		}

		// Sets the shortcut through the property: Mono's constructor that takes one drops it.
		internal static ToolStripMenuItem Item( string text, string name, Keys shortcutKeys )
		{
			ToolStripMenuItem item = new ToolStripMenuItem( text );
			// The name becomes the menu ID, so openMenuItem is expected as IDM_OPENMENUITEM.
			item.Name = name;
			item.ShortcutKeys = shortcutKeys;
			return item;
		}

		void Place( Control ctrl, string text, int x, int y, int width, int height )
		{
			ctrl.Text = text;
			ctrl.Bounds = new Rectangle( x, y, width, height );
			Controls.Add( ctrl );
		}
	}
}
