using System.Drawing;
using System.IO;

namespace SampleForms.Properties
{
	// Each read makes a new object, as a designer-made resource class does.
	internal class Resources
	{
		static Stream Open( string name ) { return typeof( Resources ).Assembly.GetManifestResourceStream( "SampleForms." + name ); }

		internal static Bitmap Logo { get { return new Bitmap( Open( "Logo.bmp" ) ); } }
		internal static Icon AppIcon { get { return new Icon( Open( "App.ico" ) ); } }
		internal static string Greeting { get { return "Hello"; } }
		internal static string Farewell { get { return "Good bye"; } }
	}
}
