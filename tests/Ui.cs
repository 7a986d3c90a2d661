using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the program as a user would: starts it through Main on a copy of the sample QKB, then acts
// on its windows from inside its message loop.
internal static class Ui
{
	internal static string Qkb()
	{
		// Each test gets its own copy of the sample QKB, so saves never touch the sample or
		// another test's files.
		string qkb = Path.Combine(Path.GetTempPath(), "qkb-" + Guid.NewGuid().ToString("N"));
		// The sample is found relative to the test output folder, four levels up.
		string sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/qkb");
		foreach (string file in Directory.GetFiles(sample, "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(qkb, file.Substring(sample.Length + 1));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(file, to);
		}
		return qkb;
	}

	// Runs the program on the QKB; body acts on the main window, which is closed afterwards.
	internal static int Run(string qkb, string library, Action<Form> body)
	{
		Exception failure = null;
		// Main blocks in its message loop, so body has to be scheduled before Main is called.
		After(() =>
		{
			Form main = Stubs.Mfc.Front();
			try
			{
				body(main);
			}
			catch (Exception e)
			{
				// An exception inside a timer tick would escape through the program's message
				// loop, so it is kept and rethrown once Main returns.
				failure = e;
			}
			// Cancel closes the main dialog; if it is still open, ExitThread ends the loop so Main
			// returns.
			if (!main.IsDisposed) Click(main, 2);
			if (!main.IsDisposed) Application.ExitThread();
		});
		int result = Module1.Main(new[] { "-qkb", qkb, "-phonetx", library });
		if (failure != null) throw new Exception("in the program: " + failure.Message, failure);
		return result;
	}

	// Runs action once the message loop (or a modal dialog's) is running.
	internal static void After(Action action)
	{
		var timer = new Timer { Interval = 20 };
		timer.Tick += (s, e) =>
		{
			// Stopping before action runs keeps the tick from firing again while action pumps
			// messages in a modal loop.
			timer.Stop();
			timer.Dispose();
			action();
		};
		timer.Start();
	}

	// Opens a modal window with open(); act gets it (and it is closed if act fails); returns the window's text.
	internal static string Modal(Action open, Action<Form> act)
	{
		string text = null;
		Exception failure = null;
		After(() =>
		{
			// The newest visible form is the modal window just opened.
			Form modal = Application.OpenForms.Cast<Form>().Last(f => f.Visible);
			// The text is read before act, which usually closes the window.
			text = string.Join("\n", new[] { modal.Text }.Concat(modal.Controls.Cast<Control>().Select(c => c.Text)));
			try
			{
				act(modal);
			}
			catch (Exception e)
			{
				failure = e;
				// Closing the window ends its modal loop, so open returns and the failure can be
				// rethrown.
				modal.Close();
			}
		});
		open();
		if (failure != null) throw new Exception("in the modal window: " + failure.Message, failure);
		// A null text means open returned without any window appearing.
		Assert.NotNull(text);
		return text;
	}


	internal static Control Ctl(Form form, int id) => Stubs.Mfc.Child(form, id);

	internal static void Click(Form form, int id) => ((Button)Ctl(form, id)).PerformClick();

	internal static void Type(Form form, int id, string text) => Ctl(form, id).Text = text;

	internal static ListView List(Form main) => (ListView)Ctl(main, 1000);

	/// <summary>
	/// Each row reads as "pattern&gt;replacement", taken from its first two columns.
	/// </summary>
	internal static string[] Rows(Form main) => List(main).Items.Cast<ListViewItem>().Select(i => i.Text + ">" + i.SubItems[1].Text).ToArray();

	// The user clicks a row: the selection changes, then the program is told.
	internal static void Select(Form main, int row)
	{
		List(main).Items[row].Selected = true;
		// Two DoEvents: the selection notice reaches the program through the message queue.
		Application.DoEvents();
		Application.DoEvents();
	}

	internal static void Ok(Form modal) => Click(modal, 1);

	internal static string Library(string qkb, string name = "NAMES") => File.ReadAllText(Path.Combine(qkb, "phonetx", name + ".phx"));
}
