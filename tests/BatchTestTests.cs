/*
 * Runs the batch dialog (button 1016) on a text file and checks its output file. Each input line
 * is written back with a tab and its form under the rules as edited on screen. The tests also
 * check a run stopped by Close and a missing input file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class BatchTestTests
{
	/// <summary>
	/// The paths go into fields 1028 and 1024 before run acts, and the dialog is always closed with
	/// id 2 afterwards.
	/// </summary>
	static void Batch(Form main, string input, string output, Action<Form> run) => Ui.Modal(() => Ui.Click(main, 1016), batch =>
	{
		Ui.Type(batch, 1028, input);
		Ui.Type(batch, 1024, output);
		run(batch);
		Ui.Click(batch, 2);
	});

	[Fact]
	public void EachInputLineGetsItsPhoneticFormFromTheCurrentRules()
	{
		string qkb = Ui.Qkb(), input = Path.Combine(qkb, "in.txt"), output = Path.Combine(qkb, "out.txt");
		File.WriteAllLines(input, new[] { "PHILIPPHE", "KNIGHT", "YVONNE", "MCKAY", "YAYY", "WRENN" });
		Ui.Run(qkb, "NAMES", main =>
		{
			Ui.Select(main, 5);
			Ui.Type(main, 1018, "1");
			// Selecting another row commits the count of 1 typed for row 5 (Y>I), so the batch
			// uses the edited rule.
			Ui.Select(main, 0);
			Batch(main, input, output, batch =>
			{
				Ui.Click(batch, 1037);
				Assert.Equal("6", Ui.Ctl(batch, 1026).Text);
				Assert.Equal(6, ((ProgressBar)Ui.Ctl(batch, 1036)).Value);
				Assert.True(Ui.Ctl(batch, 1037).Enabled);
			});
		});
		// In YAYY the leading Y is kept, and with the count at 1 only one later Y becomes I,
		// giving YAIY. MCKAY loses its C through CK>K and ends in I.
		Assert.Equal(new[] { "PHILIPPHE\tFILIPF", "KNIGHT\tNIGHT", "YVONNE\tYVONN", "MCKAY\tMKAI", "YAYY\tYAIY", "WRENN\tRENN" }, File.ReadAllLines(output));
	}

	[Fact]
	public void CloseDuringARunStopsIt()
	{
		string qkb = Ui.Qkb(), input = Path.Combine(qkb, "in.txt"), output = Path.Combine(qkb, "out.txt");
		File.WriteAllLines(input, Enumerable.Repeat("PHIL", 500));
		Ui.Run(qkb, "NAMES", main => Batch(main, input, output, batch =>
		{
			// The queued Close click is handled while the run processes messages, so only the
			// first of the 500 lines is written and counted.
			batch.BeginInvoke((Action)(() => Ui.Click(batch, 2)));
			Ui.Click(batch, 1037);
			Assert.Equal("1", Ui.Ctl(batch, 1026).Text);
		}));
		Assert.Equal(new[] { "PHIL\tFIL" }, File.ReadAllLines(output));
	}

	[Fact]
	public void AMissingInputFileIsReportedAndNothingIsWritten()
	{
		string qkb = Ui.Qkb(), output = Path.Combine(qkb, "out.txt");
		Ui.Run(qkb, "NAMES", main => Batch(main, Path.Combine(qkb, "none.txt"), output, batch =>
		{
			string text = Ui.Modal(() => Ui.Click(batch, 1037), Ui.Ok);
			Assert.Contains("The input file cannot be opened.", text);
		}));
		// The failed open is reported in a message box before any output file is created.
		Assert.False(File.Exists(output));
	}
}
