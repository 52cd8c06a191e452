/*
 * Builds a second small form whose controls set only a Location, with a Cancel button, two up-down
 * controls and a menu strip that has MainForm's field name.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SampleForms
{
	public class OptionsForm : Form
	{
		Label nameLabel = new Label();
		Button cancelButton = new Button();
		NumericUpDown numericUpDown1 = new NumericUpDown();
		DomainUpDown domainUpDown1 = new DomainUpDown();
		MenuStrip menuStrip1 = new MenuStrip();

		public OptionsForm()
		{
			Text = "Options";
			ClientSize = new Size( 240, 120 );
			nameLabel.Text = "Options";
			nameLabel.Location = new Point( 10, 30 );
			cancelButton.Text = "Cancel";
			cancelButton.Location = new Point( 150, 90 );
			numericUpDown1.Location = new Point( 10, 60 );
			domainUpDown1.Location = new Point( 120, 60 );
			Controls.AddRange( new Control[] { nameLabel, cancelButton, numericUpDown1, domainUpDown1, menuStrip1 } );
			CancelButton = cancelButton;
			// the same field name as MainForm's menu, as the designer gives it
			menuStrip1.Name = "menuStrip1";
			// Keys.None leaves this item without a shortcut. The tests expect both dialogs to
			// refer to IDR_MENUSTRIP1 while only one menu block carries that name.
			menuStrip1.Items.Add( MainForm.Item( "&Reset", "resetMenuItem", Keys.None ) );
			MainMenuStrip = menuStrip1;
		}
	}
}
