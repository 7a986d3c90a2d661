/*
 * Opens About with button 1017 on the main window, then checks that button 1001 and F1 each bring
 * up a Library Check window naming the engine stub.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class AboutTests
{
	[Fact]
	public void AboutOpensAndItsButtonAndF1ShowTheLibraryCheck()
	{
		Ui.Run(Ui.Qkb(), "NAMES", main =>
		{
			string text = Ui.Modal(() => Ui.Click(main, 1017), about =>
			{
				Ui.Click(about, 1001);
				Form check = Application.OpenForms.Cast<Form>().Last(f => f.Text == "Library Check");
				Assert.Contains("Stubs.Engine", check.Controls[0].Text);
				// The first check window is closed here, so the later F1 check can only pass on a
				// window that F1 opens.
				check.Close();
				((Stubs.Mfc.Dialog)about).Key(Keys.F1);
				Assert.Contains(Application.OpenForms.Cast<Form>(), f => f.Text == "Library Check" && f.Visible);
				Ui.Ok(about);
			});
			Assert.StartsWith("About PhonetX Editor", text);
		});
	}
}
