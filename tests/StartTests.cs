/*
 * Tests the program's start and end: the module's runtime start-up and exit path, a normal start
 * on the sample library, a new library, and a missing QKB folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NativeInterop;
using Xunit;

public unsafe class StartTests
{
	static string ran = "";

	static void AppDomainExit() => ran += "appdomain ";

	static void ProcessExit() => ran += "process ";

	/// <summary>
	/// end holds an encoded pointer to the next free slot of an exit table. The function is stored
	/// encoded in that slot, and end moves one slot on.
	/// </summary>
	static void Register(ref void* end, delegate*<void> function)
	{
		void** slot = (void**)Module1._decode_pointer(end);
		*slot = Module1._encode_pointer(function);
		end = Module1._encode_pointer(slot + 1);
	}

	[Fact]
	public void RuntimeStartUpInitialisesTheModuleAndItsExitRunsTheExitFunctions()
	{
		// The count and the exit flag are reset so that LoadModule starts from an uninitialised
		// module.
		Module1._initializedCount = 0;
		Module1.ResetAppExitFlag();
		CrtDetails.LanguageSupport support;
		Module1.InitLanguageSupport(&support);
		Module1.LoadModule(&support);
		Assert.True(Module1.IsInitialized());
		Assert.False(Module1.IsStartupInProgress());
		Register(ref Module1.__onexitend_app_domain, &AppDomainExit);
		Register(ref Module1._onExitEndM, &ProcessExit);
		Module1.OnAppDomainExit(null, EventArgs.Empty);
		Module1.FreeLanguageSupport(&support);
		// Exiting the application domain runs the domain's exit function before the process one,
		// which gives this exact order.
		Assert.Equal("appdomain process ", ran);
		Assert.False(Module1.IsInitialized());
	}

	[Fact]
	public void StartShowsTheLibraryAndClosingFreesItsLock()
	{
		string qkb = Ui.Qkb();
		// The second start must succeed on the same QKB, which shows that closing the first run
		// released its lock on the library.
		for (int start = 0; start < 2; start++)
		{
			Assert.Equal(0, Ui.Run(qkb, "NAMES", main =>
			{
				Assert.Equal(new[] { "PH>F", "KN>N", "WR>R", "CK>K", "GH>G", "Y>I", "E>" }, Ui.Rows(main));
				Assert.Equal("ENUSA", Ui.Ctl(main, 1002).Text);
				Assert.Equal(5, ((ComboBox)Ui.Ctl(main, 1002)).Items.Count);
				Assert.Equal("Phonetic forms of English names", Ui.Ctl(main, 1011).Text);
				Assert.False(Ui.Ctl(main, 1013).Enabled);
			}));
		}
	}

	[Fact]
	public void ANewLibraryStartsEmptyWithSaveEnabled()
	{
		Ui.Run(Ui.Qkb(), "NEWLIB", main =>
		{
			Assert.Empty(Ui.Rows(main));
			Assert.Equal("", Ui.Ctl(main, 1002).Text);
			Assert.True(Ui.Ctl(main, 1013).Enabled);
			// A new library has no rows and no locale, and its pattern field stays disabled
			// because no row is selected.
			Assert.False(Ui.Ctl(main, 1010).Enabled);
		});
	}

	[Fact]
	public void AMissingQkbFolderIsReportedAndTheProgramEnds()
	{
		string text = Ui.Modal(() => Module1.Main(new[] { "-qkb", "/no/such/qkb", "-phonetx", "NAMES" }), Ui.Ok);
		Assert.Contains("The QKB folder '/no/such/qkb' does not exist.", text);
		// After the error no main window is left open.
		Assert.Null(Stubs.Mfc.Front());
	}
}
