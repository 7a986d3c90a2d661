/*
 * Drives row drag-and-drop, F1 help and keyboard shortcuts on the main window. Each test works on
 * a fresh copy of the sample library.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class ReorderHelpKeysTests
{
	/// <summary>
	/// Only visible windows count, so a help window hidden earlier cannot satisfy a later check.
	/// </summary>
	static string Window(string caption) => Application.OpenForms.Cast<Form>().Last(f => f.Text == caption && f.Visible).Controls[0].Text;

	[Fact]
	public void ADroppedRowLandsWhereItIsDroppedAndIsSavedInThatOrder()
	{
		string qkb = Ui.Qkb();
		Ui.Run(qkb, "NAMES", main =>
		{
			var list = (Stubs.Mfc.List)Ui.List(main);
			Rectangle second = list.Items[1].Bounds;
			// Dropping row 6 (E>) on the middle of row 1 moves it to index 1 and selects and loads
			// it.
			list.Drop(6, new Point(second.X + 5, second.Y + second.Height / 2));
			Assert.Equal(new[] { "PH>F", "E>", "KN>N", "WR>R", "CK>K", "GH>G", "Y>I" }, Ui.Rows(main));
			Assert.True(list.Items[1].Selected);
			Assert.Equal("E", Ui.Ctl(main, 1010).Text);
			// A drop below the last row moves PH>F to the end, giving E, KN, WR, CK, GH, Y, PH.
			list.Drop(0, new Point(5, list.ClientSize.Height - 2));
			Assert.Equal("PH>F", Ui.Rows(main)[6]);
			Ui.Type(main, 1010, "");
			// With the selected rule's pattern emptied, the drop is refused with a message and the
			// order stays as it was.
			Ui.Modal(() => list.Drop(2, new Point(5, list.ClientSize.Height - 2)), Ui.Ok);
			Assert.Equal("WR>R", Ui.Rows(main)[2]);
			Ui.Type(main, 1010, "PH");
			Ui.Click(main, 1013);
		});
		// The first line of the file is the LOCALE header and is skipped, and the first
		// tab-separated column of each rule line is its pattern.
		Assert.Equal(new[] { "E", "KN", "WR", "CK", "GH", "Y", "PH" }, Ui.Library(qkb).Split('\n').Skip(1).Where(l => l != "").Select(l => l.Split('\t')[0]));
	}

	[Fact]
	public void HelpShowsTheTopicOfTheDialogInFront()
	{
		Ui.Run(Ui.Qkb(), "NAMES", main =>
		{
			((Stubs.Mfc.Dialog)main).Key(Keys.F1);
			Assert.Contains("phonetx_editor.htm", Window("PhonetX Editor Help"));
			Ui.Modal(() => Ui.Click(main, 1012), add =>
			{
				((Stubs.Mfc.Dialog)add).Key(Keys.F1);
				Assert.Contains("phonetx_add_rule.htm", Window("PhonetX Editor Help"));
				Ui.Click(add, 2);
			});
			// The help window is hidden so that Window can only find it again if button 1014 shows
			// it anew.
			Application.OpenForms.Cast<Form>().Last(f => f.Text == "PhonetX Editor Help").Hide();
			Ui.Click(main, 1014);
			Assert.Contains("phonetx_editor.htm", Window("PhonetX Editor Help"));
		});
	}

	[Fact]
	public void CtrlSSavesAndInsertOpensAddRule()
	{
		string qkb = Ui.Qkb();
		Ui.Run(qkb, "NAMES", main =>
		{
			Ui.Type(main, 1003, "PF");
			// Key returns true when the program handles Ctrl+S, and the saved line then holds the
			// edited replacement PF.
			Assert.True(((Stubs.Mfc.Dialog)main).Key(Keys.Control | Keys.S));
			Assert.Contains("PH\tPF\t", Ui.Library(qkb));
			string text = Ui.Modal(() => ((Stubs.Mfc.Dialog)main).Key(Keys.Insert), add => Ui.Click(add, 2));
			Assert.StartsWith("Add Rule", text);
		});
	}
}
