/*
 * Checks the Add Rule dialog from button 1012: OK (id 1) stays disabled until field 1023 has text,
 * even with 1022 filled in. An accepted rule becomes a new selected row and is loaded into the
 * editor, and Cancel (id 2) leaves the list alone.
 */
using Xunit;

public class AddRuleTests
{
	[Fact]
	public void OkIsDisabledUntilAPatternIsTypedAndAppendsTheRuleSelected()
	{
		Ui.Run(Ui.Qkb(), "NAMES", main =>
		{
			Ui.Modal(() => Ui.Click(main, 1012), add =>
			{
				Assert.False(Ui.Ctl(add, 1).Enabled);
				Ui.Type(add, 1022, "X");
				Assert.False(Ui.Ctl(add, 1).Enabled);
				Ui.Type(add, 1023, "CH");
				Assert.True(Ui.Ctl(add, 1).Enabled);
				Ui.Click(add, 1);
			});
			// The sample library has seven rows, so the appended rule sits at index 7, shown as
			// the 1023 text, then the 1022 text.
			Assert.Equal("CH>X", Ui.Rows(main)[7]);
			Assert.True(Ui.List(main).Items[7].Selected);
			Assert.False(Ui.List(main).Items[0].Selected);
			Assert.Equal("CH", Ui.Ctl(main, 1010).Text);
			// A new rule starts with count 1, and Save (1013) turns enabled because the library
			// has changed.
			Assert.Equal("1", Ui.Ctl(main, 1018).Text);
			Assert.True(Ui.Ctl(main, 1013).Enabled);
		});
	}

	[Fact]
	public void CancelAddsNothing()
	{
		Ui.Run(Ui.Qkb(), "NAMES", main =>
		{
			Ui.Modal(() => Ui.Click(main, 1012), add =>
			{
				Ui.Type(add, 1023, "CH");
				Ui.Click(add, 2);
			});
			Assert.Equal(7, Ui.Rows(main).Length);
			Assert.False(Ui.Ctl(main, 1013).Enabled);
		});
	}
}
