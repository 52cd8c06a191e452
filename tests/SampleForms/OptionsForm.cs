using System.Drawing;
using System.Windows.Forms;

namespace SampleForms
{
	public class OptionsForm : Form
	{
		Label nameLabel = new Label();
		Button cancelButton = new Button();

		public OptionsForm()
		{
			Text = "Options";
			ClientSize = new Size( 240, 120 );
			nameLabel.Text = "Options";
			nameLabel.Location = new Point( 10, 10 );
			cancelButton.Text = "Cancel";
			cancelButton.Location = new Point( 150, 80 );
			Controls.Add( nameLabel );
			Controls.Add( cancelButton );
			CancelButton = cancelButton;
		}
	}
}
