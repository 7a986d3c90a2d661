/*
 * Saves the library through Save (1013) and Apply (1015) and checks the phonetx/<name>.phx file.
 * Line one is the LOCALE header with locale and description, followed by one tab-separated line
 * per rule. Refused saves must leave the file untouched.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

public class SaveTests
{
	[Fact]
	public void SaveWritesTheRulesLocaleAndDescriptionAsShown()
	{
		string qkb = Ui.Qkb();
		Ui.Run(qkb, "NAMES", main =>
		{
			Ui.Type(main, 1003, "FF");
			Ui.Type(main, 1011, "Edited names");
			Ui.Type(main, 1002, "ENGBR");
			Ui.Click(main, 1013);
			// A successful save disables Save again until the next change.
			Assert.False(Ui.Ctl(main, 1013).Enabled);
		});
		string[] lines = File.ReadAllLines(Path.Combine(qkb, "phonetx", "NAMES.phx"));
		Assert.Equal("LOCALE\tENGBR\tEdited names", lines[0]);
		Assert.Equal("PH\tFF\t7\t100", lines[1]);
		// The header line plus the seven sample rules gives eight lines, and reopening shows the
		// saved replacement.
		Assert.Equal(8, lines.Length);
		Ui.Run(qkb, "NAMES", main => Assert.Equal("PH>FF", Ui.Rows(main)[0]));
	}

	[Fact]
	public void SaveCreatesANewLibraryAndASecondSaveRewritesIt()
	{
		string qkb = Ui.Qkb();
		Ui.Run(qkb, "NEWLIB", main =>
		{
			Ui.Type(main, 1002, "DEDEU");
			Ui.Type(main, 1011, "New");
			Ui.Click(main, 1013);
			Assert.Equal("LOCALE\tDEDEU\tNew\n", Ui.Library(qkb, "NEWLIB"));
			Ui.Type(main, 1011, "Newer");
			Ui.Click(main, 1013);
			// The second save replaces the file rather than appending, and a library with no rules
			// is just its header line.
			Assert.Equal("LOCALE\tDEDEU\tNewer\n", Ui.Library(qkb, "NEWLIB"));
		});
	}

	[Fact]
	public void AnUnknownLocaleOrARuleWithNoPositionIsRefusedWithTheEnginesMessage()
	{
		string qkb = Ui.Qkb();
		string before = Ui.Library(qkb);
		Ui.Run(qkb, "NAMES", main =>
		{
			Ui.Type(main, 1002, "XXYYY");
			string text = Ui.Modal(() => Ui.Click(main, 1013), Ui.Ok);
			Assert.Contains("The locale 'XXYYY' is not in the QKB.", text);
			// After the locale error Save stays enabled, so the changes can still be saved.
			Assert.True(Ui.Ctl(main, 1013).Enabled);
			Ui.Type(main, 1002, "ENUSA");
			// Clearing all three position boxes makes rule PH invalid, which gives the second
			// refusal.
			foreach (int id in new[] { 1006, 1007, 1008 }) ((CheckBox)Ui.Ctl(main, id)).Checked = false;
			text = Ui.Modal(() => Ui.Click(main, 1013), Ui.Ok);
			Assert.Contains("The rule 'PH' must match at the start, middle or end.", text);
		});
		// Neither refused save changed the file.
		Assert.Equal(before, Ui.Library(qkb));
	}

	[Fact]
	public void ApplySavesAnExistingLibraryAndIsRefusedForANewOne()
	{
		string qkb = Ui.Qkb();
		Ui.Run(qkb, "NAMES", main =>
		{
			Ui.Type(main, 1010, "PPH");
			Ui.Click(main, 1015);
		});
		Assert.StartsWith("PPH\tF\t", File.ReadAllLines(Path.Combine(qkb, "phonetx", "NAMES.phx"))[1]);
		Ui.Run(qkb, "NEWLIB", main =>
		{
			Ui.Type(main, 1002, "ENUSA");
			string text = Ui.Modal(() => Ui.Click(main, 1015), Ui.Ok);
			// Apply on a library that does not exist yet is refused, and no file is created.
			Assert.Contains("it is not in the QKB", text);
		});
		Assert.False(File.Exists(Path.Combine(qkb, "phonetx", "NEWLIB.phx")));
	}
}
