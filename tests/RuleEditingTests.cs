/*
 * Covers the rule editor fields: loading a selected row, committing edits when the selection
 * changes, refusing an empty pattern and limiting the count. Row 0 (PH>F) is selected at start.
 */
using System.Windows.Forms;
using Xunit;

public class RuleEditingTests
{
	[Fact]
	public void SelectingARowLoadsItsRuleAndNoSelectionDisablesTheFields()
	{
		Ui.Run(Ui.Qkb(), "NAMES", main =>
		{
			Ui.Select(main, 5);
			Assert.Equal("Y", Ui.Ctl(main, 1010).Text);
			Assert.Equal("I", Ui.Ctl(main, 1003).Text);
			Assert.False(((CheckBox)Ui.Ctl(main, 1008)).Checked);
			Assert.True(((CheckBox)Ui.Ctl(main, 1006)).Checked);
			Assert.True(((CheckBox)Ui.Ctl(main, 1007)).Checked);
			Assert.Equal("100", Ui.Ctl(main, 1018).Text);
			Assert.True(Ui.Ctl(main, 1010).Enabled);
			// Two DoEvents passes let the deselection reach the program, which then clears and
			// disables the fields, including slider 1005.
			Ui.List(main).Items[5].Selected = false;
			Application.DoEvents();
			Application.DoEvents();
			Assert.False(Ui.Ctl(main, 1010).Enabled);
			Assert.False(Ui.Ctl(main, 1005).Enabled);
			Assert.Equal("", Ui.Ctl(main, 1010).Text);
		});
	}

	[Fact]
	public void AnEditedRuleGoesIntoItsRowWhenAnotherIsSelected()
	{
		Ui.Run(Ui.Qkb(), "NAMES", main =>
		{
			Ui.Type(main, 1010, "PHE");
			((CheckBox)Ui.Ctl(main, 1007)).Checked = false;
			Assert.True(Ui.Ctl(main, 1013).Enabled);
			// The edit stays in the fields until another row is selected, and only then is it
			// written into row 0.
			Assert.Equal("PH", Ui.List(main).Items[0].Text);
			Ui.Select(main, 1);
			Assert.Equal("PHE", Ui.List(main).Items[0].Text);
			Assert.Equal("KN", Ui.Ctl(main, 1010).Text);
			Ui.Select(main, 0);
			Assert.False(((CheckBox)Ui.Ctl(main, 1007)).Checked);
			Assert.True(((CheckBox)Ui.Ctl(main, 1008)).Checked);
		});
	}

	[Fact]
	public void AnEmptyPatternIsRefusedAndTheSelectionStays()
	{
		Ui.Run(Ui.Qkb(), "NAMES", main =>
		{
			Ui.Type(main, 1010, "");
			// The refusal comes as a message box on the attempt to select row 2. Row 0 stays
			// selected and keeps its stored pattern PH.
			string text = Ui.Modal(() => Ui.Select(main, 2), Ui.Ok);
			Assert.Contains("A rule needs a pattern.", text);
			Assert.True(Ui.List(main).Items[0].Selected);
			Assert.False(Ui.List(main).Items[2].Selected);
			Assert.Equal("PH", Ui.List(main).Items[0].Text);
		});
	}

	[Fact]
	public void TypingACountMovesTheSliderWithinOneToAHundred()
	{
		Ui.Run(Ui.Qkb(), "NAMES", main =>
		{
			var slider = (TrackBar)Ui.Ctl(main, 1005);
			Ui.Type(main, 1018, "42");
			Assert.Equal(42, slider.Value);
			// Counts above the range are clamped: 150 sets the slider to 100, and 0 sets it to 1.
			Ui.Type(main, 1018, "150");
			Assert.Equal(100, slider.Value);
			Ui.Type(main, 1018, "0");
			Assert.Equal(1, slider.Value);
			// A changed count enables Apply (1015).
			Assert.True(Ui.Ctl(main, 1015).Enabled);
		});
	}
}
