/*
 * Checks CSResID numbering and MakeIDString naming directly. It also checks that a non-numeric
 * -idd is ignored and that Form2Res refuses a file that is not an assembly.
 */
using System.IO;
using rcsharp;
using Xunit;

namespace rcsharp.Tests
{
	public class RuleTests
	{
		[Fact]
		public void IdsAreNumberedByPrefixOnceEach()
		{
			// From the expected keys, the third argument starts the string range (10000) and the
			// fourth starts the menu range (6000).
			CSResID ids = new CSResID( 100, 1000, 10000, 6000 );
			foreach ( string id in new[] { "IDD_A", "IDR_B", "IDI_C", "IDB_D", "IDC_E", "IDM_F", "IDS_G", "OTHER", "IDC_E", "IDOK", "IDC_STATIC", "" } )
				ids.Add( id );
			// The duplicate IDC_E, IDOK, IDC_STATIC and the empty string take no number. OTHER,
			// which has no known prefix, takes the next control number, 1001.
			Assert.Equal( new[] { 100, 101, 102, 103, 1000, 1001, 6000, 10000 }, ids.IDs.Keys );
			Assert.Equal( new[] { "IDD_A", "IDR_B", "IDI_C", "IDB_D", "IDC_E", "OTHER", "IDM_F", "IDS_G" }, ids.IDs.Values );
		}

		[Fact]
		public void MakeIDStringPrefixesStrippedNamesOnly()
		{
			Assert.Equal( "IDC_OKBUTTON", CSResID.MakeIDString( "IDC_", "okButton" ) );
			// Characters other than letters, digits and '_' are dropped, and the rest is
			// upper-cased after the prefix.
			Assert.Equal( "IDC_MYBUTTON_1", CSResID.MakeIDString( "IDC_", "my-button_1." ) );
			// A name that already carries an ID prefix keeps it in place of the one given.
			Assert.Equal( "IDR_MAIN", CSResID.MakeIDString( "IDC_", "IDR_Main" ) );
			Assert.Equal( "IDCANCEL", CSResID.MakeIDString( "IDC_", "IDCANCEL" ) );
		}

		[Fact]
		public void AnIddThatIsNoNumberLeavesTheDefault()
		{
			string dir = Converted.NewDir();
			// The bad value is neither echoed nor used, so the dialog numbering still starts at
			// 100.
			string output = Converted.Run( "-o " + dir + " -idd abc " + Converted.Sample );
			Assert.DoesNotContain( "abc", output );
			Assert.Equal( 100, Converted.Defined( Converted.Read( Path.Combine( dir, "SampleForms_resource.h" ) ), "IDD_MAINFORM" ) );
		}

		[Fact]
		public void AnInputThatCannotBeLoadedIsRefused()
		{
			string dir = Directory.CreateDirectory( Converted.NewDir() ).FullName;
			string input = Path.Combine( dir, "broken.dll" );
			File.WriteAllText( input, "not an assembly" );
			// Plain text under a .dll name cannot be loaded, so Convert returns false and no .rc
			// is written.
			Assert.False( new Form2Res().Convert( input, new CSResID(), dir, null ) );
			Assert.False( File.Exists( Path.Combine( dir, "broken.rc" ) ) );
		}
	}
}
