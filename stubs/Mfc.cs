// Stand-in for MFC and Win32 over Windows Forms: a dialog is a Form built from the view
// (PhonetXEditor.rc beside the exe), a control a Control; window handles are small integers.
// Messages go through the program's message maps and vtables (DESIGN.md section 4).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NativeInterop;

namespace Stubs
{
	/// <summary>
	/// Every window is an index into a static list whose slot 0 stays null, and controls map to the
	/// native objects that own them. Templates parses the .rc file once, filling dialog templates
	/// and accelerator tables, and Build turns a template into a Dialog. User events become
	/// WM_COMMAND or WM_NOTIFY through Dispatch; control and selection changes are not reported
	/// while the setting counter is above zero, as when code itself sets them.
	/// </summary>
	internal static unsafe class Mfc
	{
		const uint WM_DESTROY = 2, WM_NOTIFY = 0x4E, WM_HELP = 0x53, WM_KEYDOWN = 0x100, WM_COMMAND = 0x111;
		static readonly List<Control> windows = new List<Control> { null };
		static readonly Dictionary<Control, IntPtr> objects = new Dictionary<Control, IntPtr>();
		static readonly Dictionary<int, (Keys key, int id)[]> accelerators = new Dictionary<int, (Keys, int)[]>();
		static Dictionary<int, Template> templates;
		static AFX_MODULE_STATE* moduleState;
		static Form mainWindow, helpWindow;
		static Keys modifiers;
		internal static int setting;

		internal class Template
		{
			public string Caption = "";
			public int Width, Height;
			public List<string[]> Controls = new List<string[]>();
		}

		internal class Dialog : Form
		{
			public CWnd* Object;
			public bool Destroying;
			public int Result;

			protected override bool ProcessCmdKey(ref Message msg, Keys keyData) => Key(keyData) || base.ProcessCmdKey(ref msg, keyData);

			// A key pressed in the dialog: first the vtable's PreTranslateMessage, then F1 as WM_HELP and Esc as IDCANCEL.
			internal bool Key(Keys keyData)
			{
				// Only the size of the HELPINFO sent for F1 is set, while Windows also fills the
				// context type, control id, handle and mouse position.
				tagMSG* msg = (tagMSG*)Crt.AllocateMemory(28);
				*(int*)msg = Handle(this);
				*(int*)((byte*)msg + 4) = (int)WM_KEYDOWN;
				*(int*)((byte*)msg + 8) = (int)(keyData & Keys.KeyCode);
				modifiers = keyData & Keys.Modifiers;
				var pre = (delegate*<void*, tagMSG*, int>)Slot(Object, 5);
				bool done = pre != null && pre(Object, msg) != 0;
				Crt.FreeMemoryBlock(msg);
				if (!done && keyData == Keys.F1)
				{
					tagHELPINFO* info = (tagHELPINFO*)Crt.AllocateMemory(28);
					*(int*)info = 28;
					Dispatch(this, WM_HELP, 0, (int)info);
					Crt.FreeMemoryBlock(info);
					done = true;
				}
				if (!done && keyData == Keys.Escape)
				{
					Dispatch(this, WM_COMMAND, 2, 0);
					done = true;
				}
				return done;
			}

			protected override void OnFormClosing(FormClosingEventArgs e)
			{
				if (!Destroying)
				{
					e.Cancel = true;
					Dispatch(this, WM_COMMAND, 2, 0);
				}
				base.OnFormClosing(e);
			}
		}

		// The rules list (CDragDropList): a row dragged and dropped is reported to the parent as DDLN_DROP.
		internal class List : ListView
		{
			public int PendingOld = -1;
			public bool Scheduled;

			internal void Drop(int item, Point point) => Notify(this, -1100, item, 0, 0, point);
		}

		static int Handle(Control c)
		{
			int h = windows.IndexOf(c);
			if (h < 0)
			{
				windows.Add(c);
				h = windows.Count - 1;
			}
			return h;
		}

		internal static Control Window(void* hwnd) => (int)hwnd > 0 && (int)hwnd < windows.Count ? windows[(int)hwnd] : null;
		internal static Control Window(CWnd* w) => Window((void*)*(int*)((byte*)w + 32));
		internal static Control Child(Control parent, int id) => parent?.Controls.Cast<Control>().FirstOrDefault(c => c.Tag is int i && i == id);
		static void* Slot(void* obj, int slot) => ((void**)*(void**)obj)[slot];

		static Dictionary<int, Template> Templates()
		{
			if (templates != null) return templates;
			var dialogs = new Dictionary<int, Template>();
			Template current = null;
			int accelerator = 0;
			string rc = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Mfc).Assembly.CodeBase).LocalPath), "PhonetXEditor.rc");
			foreach (string raw in File.ReadAllLines(rc))
			{
				string line = raw.Trim();
				Match m = Regex.Match(line, @"^(\d+)\s+DIALOGEX\s+\d+\s*,\s*\d+\s*,\s*(\d+)\s*,\s*(\d+)");
				string[] args = Regex.Matches(line, "\"[^\"]*\"|[^,\\s][^,]*").Cast<Match>().Select(x => x.Value.Trim().Trim('"')).ToArray();
				if (m.Success)
					dialogs[int.Parse(m.Groups[1].Value)] = current = new Template { Width = int.Parse(m.Groups[2].Value), Height = int.Parse(m.Groups[3].Value) };
				else if (Regex.IsMatch(line, @"^\d+\s+ACCELERATORS"))
				{
					accelerator = int.Parse(line.Split(' ')[0]);
					accelerators[accelerator] = new (Keys, int)[0];
					current = null;
				}
				else if (line.StartsWith("CAPTION") && current != null)
					current.Caption = line.Substring(7).Trim().Trim('"');
				else if (line == "END")
					accelerator = 0;
				else if (accelerator != 0 && args.Length >= 3)
				{
					Keys key = args[0].StartsWith("VK_") ? (Keys)Enum.Parse(typeof(Keys), args[0].Substring(3), true) : (Keys)Enum.Parse(typeof(Keys), args[0]);
					if (args.Contains("CONTROL")) key |= Keys.Control;
					accelerators[accelerator] = accelerators[accelerator].Append((key, int.Parse(args[1]))).ToArray();
				}
				else if (current != null && Regex.IsMatch(line, "^(CONTROL|EDITTEXT|LTEXT|PUSHBUTTON|DEFPUSHBUTTON|AUTOCHECKBOX|COMBOBOX) "))
				{
					string kind = line.Substring(0, line.IndexOf(' '));
					args[0] = args[0].Substring(kind.Length).Trim().Trim('"');
					if (kind == "EDITTEXT" || kind == "COMBOBOX") args = new[] { "" }.Concat(args).ToArray();
					if (kind != "CONTROL") args = args.Take(2).Concat(new[] { kind, args.Length > 6 ? args[6] : "" }).Concat(args.Skip(2).Take(4)).ToArray();
					current.Controls.Add(args);
				}
			}
			return templates = dialogs;
		}

		// Builds the dialog of the object's template (+88) and sends it WM_INITDIALOG.
		static Dialog Build(CDialog* p)
		{
			Template t = Templates()[*(int*)((byte*)p + 88)];
			// Dialog units are scaled by fixed factors of 7/4 and 15/8, where Windows derives them
			// from the dialog font's average character size; a 100 by 40 template becomes 175 by
			// 75 pixels.
			var form = new Dialog { Object = (CWnd*)p, Text = t.Caption, FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false, KeyPreview = true, StartPosition = FormStartPosition.CenterScreen, ClientSize = new Size(t.Width * 7 / 4, t.Height * 15 / 8) };
			*(int*)((byte*)p + 32) = Handle(form);
			objects[form] = (IntPtr)p;
			foreach (string[] c in t.Controls)
			{
				int id = int.Parse(c[1]);
				Control control;
				switch (c[2])
				{
					case "SysListView32":
						var list = new List { View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false, AllowDrop = true };
						list.ItemSelectionChanged += (s, e) => UserSelection(list, e);
						list.ItemDrag += (s, e) => list.DoDragDrop(e.Item, DragDropEffects.Move);
						list.DragOver += (s, e) => e.Effect = DragDropEffects.Move;
						list.DragDrop += (s, e) => list.Drop(((ListViewItem)e.Data.GetData(typeof(ListViewItem))).Index, list.PointToClient(new Point(e.X, e.Y)));
						control = list;
						break;
					case "msctls_trackbar32":
						control = new TrackBar { TickStyle = TickStyle.None };
						break;
					case "msctls_progress32":
						control = new ProgressBar();
						break;
					case "EDITTEXT":
						var edit = new TextBox { ReadOnly = c[3].Contains("ES_READONLY") };
						edit.TextChanged += (s, e) => Command(form, id, 0x300, edit);
						control = edit;
						break;
					case "LTEXT":
						control = new Label();
						break;
					case "AUTOCHECKBOX":
						var check = new CheckBox();
						check.CheckedChanged += (s, e) => Command(form, id, 0, check);
						control = check;
						break;
					case "COMBOBOX":
						var combo = new ComboBox { DropDownStyle = c[3].Contains("CBS_DROPDOWNLIST") ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown };
						combo.SelectedIndexChanged += (s, e) => Command(form, id, 1, combo);
						combo.TextChanged += (s, e) => Command(form, id, 5, combo);
						control = combo;
						break;
					default:
						var button = new Button();
						button.Click += (s, e) => Command(form, id, 0, button);
						if (c[2] == "DEFPUSHBUTTON") form.AcceptButton = button;
						control = button;
						break;
				}
				control.Text = c[0];
				control.Tag = id;
				control.Enabled = !c[3].Contains("WS_DISABLED");
				control.Bounds = new Rectangle(int.Parse(c[4]) * 7 / 4, int.Parse(c[5]) * 15 / 8, int.Parse(c[6]) * 7 / 4, Math.Max(int.Parse(c[7]) * 15 / 8, c[2] == "COMBOBOX" ? 24 : 0));
				form.Controls.Add(control);
				Handle(control);
			}
			var init = (delegate*<void*, void>)Slot(p, 2);
			if (init != null) init(p);
			else OnInitDialog(p);
			return form;
		}

		static void Command(Dialog form, int id, int code, Control from)
		{
			if (setting == 0) Dispatch(form, WM_COMMAND, (uint)(code << 16 | id), Handle(from));
		}

		// Sends a message to a dialog through its message map (vtable slot 0); unmatched messages get MFC's default.
		internal static int Dispatch(Dialog form, uint msg, uint wParam, int lParam)
		{
			void* obj = form.Object;
			if (form.IsDisposed || *(int*)((byte*)obj + 32) == 0) return 0;
			byte* map = (byte*)((delegate*<void*, AFX_MSGMAP*>)Slot(obj, 0))(obj);
			uint code = wParam >> 16, id = wParam & 0xFFFF;
			if (msg == WM_NOTIFY)
			{
				id = (uint)*(int*)((byte*)lParam + 4);
				code = (uint)*(int*)((byte*)lParam + 8);
			}
			for (byte* e = *(byte**)(map + 8); *(int*)(e + 16) != 0; e += 32)
			{
				if (*(uint*)e != msg || ((msg == WM_COMMAND || msg == WM_NOTIFY) && (*(uint*)(e + 4) != code || id < *(uint*)(e + 8) || id > *(uint*)(e + 12))))
					continue;
				void* f = *(void**)(e + 24);
				switch (*(int*)(e + 16))
				{
					case 1:
						((delegate*<void*, void>)f)(obj);
						return 0;
					case 2:
						int result = 0;
						((delegate*<void*, void*, int*, void>)f)(obj, (void*)lParam, &result);
						return result;
					case 3:
						return ((delegate*<void*, uint, int, int>)f)(obj, wParam, lParam);
					case 4:
						return ((delegate*<void*, void*, int>)f)(obj, (void*)lParam);
					default:
						return (int)((delegate*<void*, void*>)f)(obj);
				}
			}
			// Only IDOK and IDCANCEL commands get a default handler here; any other unmatched
			// message returns 0 with no default window procedure behind it, unlike Windows.
			if (msg == WM_COMMAND && code == 0 && (id == 1 || id == 2))
			{
				var handler = (delegate*<void*, void>)Slot(obj, id == 1 ? 3 : 4);
				if (handler != null) handler(obj);
				else if (id == 1) OnOKDialog((CDialog*)obj);
				else OnCancelDialog((CDialog*)obj);
			}
			return 0;
		}

		// The user's selection in a list, reported after the click: the old row asked first (a veto puts it back).
		static void UserSelection(List list, ListViewItemSelectionChangedEventArgs e)
		{
			if (setting != 0) return;
			if (!e.IsSelected && list.PendingOld < 0) list.PendingOld = e.ItemIndex;
			if (list.Scheduled) return;
			list.Scheduled = true;
			list.BeginInvoke((Action)(() =>
			{
				int now = list.SelectedIndices.Count > 0 ? list.SelectedIndices[0] : -1, old = list.PendingOld;
				list.Scheduled = false;
				list.PendingOld = -1;
				setting++;
				foreach (ListViewItem item in list.Items) item.Selected = item.Index == old;
				setting--;
				UserSelect(list, now);
			}));
		}

		internal static void UserSelect(List list, int index)
		{
			int old = list.SelectedIndices.Count > 0 ? list.SelectedIndices[0] : -1;
			if (old == index || (old >= 0 && Notify(list, -100, old, 0, 2) == 1)) return;
			setting++;
			if (old >= 0) list.Items[old].Selected = false;
			if (index >= 0) list.Items[index].Selected = list.Items[index].Focused = true;
			setting--;
			if (index >= 0) Notify(list, -101, index, 2, 0);
			else Notify(list, -101, old, 0, 2);
		}

		// Sends the list's parent WM_NOTIFY with a 32-bit NMLISTVIEW.
		static int Notify(List list, int code, int item, int newState, int oldState, Point point = default)
		{
			byte* nm = (byte*)Crt.AllocateMemory(44);
			*(int*)nm = Handle(list);
			*(int*)(nm + 4) = (int)list.Tag;
			*(int*)(nm + 8) = code;
			*(int*)(nm + 12) = item;
			*(int*)(nm + 20) = newState;
			*(int*)(nm + 24) = oldState;
			*(int*)(nm + 28) = 8;
			*(int*)(nm + 32) = point.X;
			*(int*)(nm + 36) = point.Y;
			int result = Dispatch((Dialog)list.FindForm(), WM_NOTIFY, (uint)(int)list.Tag, (int)nm);
			Crt.FreeMemoryBlock(nm);
			return result;
		}

		static void End(CDialog* p, int result)
		{
			if (!(Window((CWnd*)p) is Dialog form)) return;
			form.Result = result;
			form.Destroying = true;
			Dispatch(form, WM_DESTROY, 0, 0);
			*(int*)((byte*)p + 32) = 0;
			windows[windows.IndexOf(form)] = null;
			form.Close();
		}

		internal static Dialog Front() => Application.OpenForms.OfType<Dialog>().LastOrDefault(f => f.Visible);

		// A message box with its text and an OK button (the only kind the program shows); returns IDOK.
		internal static int Box(string text, string caption)
		{
			// A null caption gives the program's name here, where Windows MessageBox shows Error.
			using (var box = new Form { Text = caption ?? "PhonetX Editor", FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen, ClientSize = new Size(360, 120) })
			{
				var ok = new Button { Text = "OK", Tag = 1, Bounds = new Rectangle(276, 84, 76, 26) };
				ok.Click += (s, e) => box.Close();
				box.Controls.Add(new Label { Text = text, Bounds = new Rectangle(12, 12, 336, 60) });
				box.Controls.Add(ok);
				box.AcceptButton = ok;
				ShowModal(box, Front());
				return 1;
			}
		}

		// Mono leaves the other windows disabled after a modal loop: they are enabled again as they were.
		static void ShowModal(Form form, Form owner)
		{
			var enabled = Application.OpenForms.Cast<Form>().Where(f => f.Enabled).ToList();
			form.ShowDialog(owner);
			foreach (Form f in enabled.Where(f => !f.IsDisposed)) f.Enabled = true;
		}

		static Form Viewer(ref Form window, string caption, string text)
		{
			if (window == null || window.IsDisposed)
			{
				window = new Form { ClientSize = new Size(420, 260), StartPosition = FormStartPosition.CenterScreen };
				window.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill });
			}
			window.Text = caption;
			window.Controls[0].Text = text;
			window.Show();
			window.BringToFront();
			return window;
		}

		// --- the application and module state ---
		public static AFX_MODULE_STATE* AfxGetModuleState()
		{
			if (moduleState == null)
			{
				moduleState = (AFX_MODULE_STATE*)Crt.AllocateMemory(64);
				*(int*)((byte*)moduleState + 8) = *(int*)((byte*)moduleState + 12) = 1;
			}
			return moduleState;
		}

		public static CWinApp* ConstructWinApp(CWinApp* app, ushort* name)
		{
			*(int*)((byte*)AfxGetModuleState() + 4) = (int)app;
			return app;
		}

		public static void InitInstance(CWinApp* app) => Application.EnableVisualStyles();
		public static int ExitInstance(CWinApp* app) => 0;

		public static int RunMessageLoop(CWinApp* app)
		{
			if (mainWindow != null && !mainWindow.IsDisposed) Application.Run(mainWindow);
			return 0;
		}

		/// <summary>
		/// Every resource lookup gives the fixed handle 1 whatever the name or type, and LoadIconW
		/// returns the name itself, so no icon is loaded as in Win32.
		/// </summary>
		public static HINSTANCE__* AfxFindResourceHandle(ushort* name, ushort* type) => (HINSTANCE__*)1;
		public static HICON__* LoadIconW(HINSTANCE__* instance, ushort* name) => (HICON__*)name;

		public static HACCEL__* LoadAcceleratorsW(HINSTANCE__* instance, ushort* name)
		{
			Templates();
			// The resource number itself serves as the table handle, and a table not in the .rc
			// file gives null.
			return accelerators.ContainsKey((int)name) ? (HACCEL__*)name : null;
		}

		public static int TranslateAcceleratorW(HWND__* hwnd, HACCEL__* table, tagMSG* msg)
		{
			Keys key = (Keys)(*(int*)((byte*)msg + 8)) | modifiers;
			if (*(int*)((byte*)msg + 4) != (int)WM_KEYDOWN || !accelerators.TryGetValue((int)table, out var keys)) return 0;
			foreach (var (k, id) in keys)
			{
				if (k == key && Window(hwnd) is Dialog form)
				{
					// The command carries notification code 0 in its high word, where Win32 sets 1
					// for accelerators.
					Dispatch(form, WM_COMMAND, (uint)id, 0);
					return 1;
				}
			}
			return 0;
		}

		public static int PreTranslateDialogMessage(CDialog* p, tagMSG* msg) => 0;

		// Windows Forms dispatches every pending message itself, so the queue is left empty.
		public static int PeekMessageW(tagMSG* msg, HWND__* hwnd, uint first, uint last, uint remove)
		{
			Application.DoEvents();
			return 0;
		}

		public static void BeginCmdTargetWaitCursor(CCmdTarget* target) => Cursor.Current = Cursors.WaitCursor;
		public static void EndCmdTargetWaitCursor(CCmdTarget* target) => Cursor.Current = Cursors.Default;

		// --- dialogs ---
		public static CDialog* ConstructDialog(CDialog* p, uint id, CWnd* parent)
		{
			*(int*)((byte*)p + 88) = (int)id;
			// The parent is ignored, unlike CDialog, which keeps it; GetParentWindow uses the
			// owner form or the main window instead.
			return p;
		}

		public static int CreateDialogParam(CDialog* p, ushort* template, CWnd* parent)
		{
			*(int*)((byte*)p + 88) = (int)template;
			Dialog form = Build(p);
			if (form.Destroying) return 0;
			if (mainWindow == null || mainWindow.IsDisposed) mainWindow = form;
			form.Show();
			return 1;
		}

		public static int DoModal(CDialog* p)
		{
			Dialog owner = Front();
			Dialog form = Build(p);
			if (!form.Destroying) ShowModal(form, owner);
			form.Dispose();
			return form.Result;
		}

		public static void OnInitDialog(CDialog* p) => UpdateData((CWnd*)p, 0);

		public static void OnOKDialog(CDialog* p)
		{
			if (UpdateData((CWnd*)p, 1) != 0) End(p, 1);
		}

		public static void OnCancelDialog(CDialog* p) => End(p, 2);

		// CWnd::UpdateData: DoDataExchange (vtable slot 1) with a CDataExchange {m_bSaveAndValidate, m_pDlgWnd}.
		public static int UpdateData(CWnd* p, int save)
		{
			byte* dx = (byte*)Crt.AllocateMemory(16);
			*(int*)dx = save;
			*(int*)(dx + 4) = (int)p;
			setting++;
			try
			{
				((delegate*<void*, void*, void>)Slot(p, 1))(p, dx);
				return 1;
			}
			catch (OperationCanceledException)
			{
				return 0;
			}
			finally
			{
				setting--;
				Crt.FreeMemoryBlock(dx);
			}
		}

		static Control DataControl(CDataExchange* dx, int id, out bool save)
		{
			save = *(int*)dx != 0;
			return Child(Window((CWnd*)*(int*)((byte*)dx + 4)), id);
		}

		public static void DDX_Text(CDataExchange* dx, int id, CString* value)
		{
			Control c = DataControl(dx, id, out bool save);
			if (save) Strings.Set(value, c.Text);
			else c.Text = Strings.Get(value);
		}

		public static void DDX_Check(CDataExchange* dx, int id, int* value)
		{
			var c = (CheckBox)DataControl(dx, id, out bool save);
			if (save) *value = c.Checked ? 1 : 0;
			else c.Checked = *value != 0;
		}

		public static void DDX_Control(CDataExchange* dx, int id, CWnd* w)
		{
			Control c = DataControl(dx, id, out _);
			if (*(int*)((byte*)w + 32) == 0)
			{
				*(int*)((byte*)w + 32) = Handle(c);
				objects[c] = (IntPtr)w;
			}
		}

		public static void DDV_MaxChars(CDataExchange* dx, CString* value, int count)
		{
			if (*(int*)dx == 0) return;
			// A failure shows the box and cancels the exchange, but focus is not moved back to the
			// control as MFC does on a DDV failure.
			if (Strings.Get(value).Length > count)
			{
				Box($"Enter no more than {count} characters.", null);
				throw new OperationCanceledException();
			}
		}

		public static CWnd* GetDlgItem(CWnd* p, int id)
		{
			Control c = Child(Window(p), id);
			if (c == null) return null;
			if (!objects.TryGetValue(c, out IntPtr w))
			{
				objects[c] = w = (IntPtr)Crt.AllocateMemory(84);
				*(int*)((byte*)w + 32) = Handle(c);
			}
			return (CWnd*)w;
		}

		public static CWnd* GetParentWindow(CWnd* w) => objects.TryGetValue(((Form)Window(w)).Owner ?? (Control)mainWindow, out IntPtr p) ? (CWnd*)p : null;

		public static int EnableWindow(HWND__* hwnd, int enable)
		{
			Control c = Window(hwnd);
			bool was = c.Enabled;
			c.Enabled = enable != 0;
			return was ? 0 : 1;
		}

		public static void SetWindowTextW(CWnd* w, ushort* text)
		{
			setting++;
			Window(w).Text = new string((char*)text);
			setting--;
		}

		public static int SendMessageW(HWND__* hwnd, uint msg, uint wParam, int lParam)
		{
			// Each message to a track bar or progress bar returns its current position, and any
			// unhandled one to a list returns its item count, whatever Win32 returns for that
			// message; other windows give 0.
			switch (Window(hwnd))
			{
				case Dialog form when msg == 1025:
					form.AcceptButton = Child(form, (int)wParam) as Button;
					return 1;
				case Dialog form:
					return msg == 128 ? 0 : Dispatch(form, msg, wParam, lParam);
				case TrackBar t:
					if (msg == 1029) t.Value = Math.Max(t.Minimum, Math.Min(t.Maximum, lParam));
					return t.Value;
				case ProgressBar bar:
					if (msg == 1030) bar.Maximum = Math.Max(lParam, 1);
					if (msg == 1026) bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, (int)wParam));
					return bar.Value;
				case List list:
					return msg == 4108 ? list.SelectedIndices.Cast<int>().Where(i => i > (int)wParam).DefaultIfEmpty(-1).First() : list.Items.Count;
				case ComboBox combo when msg == 323:
					return combo.Items.Add(new string((char*)lParam));
			}
			return 0;
		}

		public static int PostMessageW(HWND__* hwnd, uint msg, uint wParam, int lParam)
		{
			Window(hwnd).BeginInvoke((Action)(() => SendMessageW(hwnd, msg, wParam, lParam)));
			return 1;
		}

		/// <summary>
		/// The type is ignored, so only an OK button shows, whatever buttons or icon Win32 would
		/// give.
		/// </summary>
		public static int MessageBoxText(CWnd* w, ushort* text, ushort* caption, uint type) => Box(new string((char*)text), caption == null ? null : new string((char*)caption));

		public static void DisplayNewHTMLHelp(HWND__* hwnd, ushort* topic) => Viewer(ref helpWindow, "PhonetX Editor Help", "Help topic: " + new string((char*)topic));

		public static void ShowLibCheck_Customize()
		{
			Form window = null;
			string names = string.Join(Environment.NewLine, typeof(Mfc).Assembly.GetTypes().Where(t => t.Namespace == "Stubs" && !t.IsNested && t.Name != "<>c").Select(t => $"Stubs.{t.Name} (stand-in)"));
			Viewer(ref window, "Library Check", names + Environment.NewLine + "Runtime " + Environment.Version);
		}

		// --- list, combo box and slider controls ---
		static List ListOf(void* w) => (List)Window((CWnd*)w);

		public static int InsertListColumn(CListCtrl* l, int column, ushort* heading, int format, int width, int subItem)
		{
			// The format and subitem are ignored, so every column keeps the default alignment,
			// unlike CListCtrl.
			ListOf(l).Columns.Insert(column, new string((char*)heading), width);
			return column;
		}

		public static int InsertListItem(CListCtrl* l, uint mask, int item, ushort* text, uint state, uint stateMask, int image, int data)
		{
			List list = ListOf(l);
			// The mask, state, state mask and image are ignored; the row always gets the text and
			// data.
			var row = new ListViewItem(new[] { new string((char*)text), "" }) { Tag = data };
			setting++;
			list.Items.Insert(Math.Min(item, list.Items.Count), row);
			setting--;
			return row.Index;
		}

		public static int SetListItem(CListCtrl* l, int item, int subItem, uint mask, ushort* text, int image, uint state, uint stateMask, int data)
		{
			// Only the data is applied, under mask bit 4; text, state and image are ignored,
			// unlike CListCtrl::SetItem.
			if ((mask & 4) != 0) ListOf(l).Items[item].Tag = data;
			return 1;
		}

		public static int SetListItemText(CListCtrl* l, int item, int subItem, ushort* text)
		{
			ListOf(l).Items[item].SubItems[subItem].Text = new string((char*)text);
			return 1;
		}

		public static int SetListItemState(CListCtrl* l, int item, uint state, uint mask)
		{
			ListViewItem row = ListOf(l).Items[item];
			setting++;
			if ((mask & 2) != 0) row.Selected = (state & 2) != 0;
			if ((mask & 1) != 0) row.Focused = (state & 1) != 0;
			setting--;
			return 1;
		}

		public static CString* GetItemText(CListCtrl* l, CString* result, int item, int subItem)
		{
			*(int*)result = 0;
			Strings.Set(result, ListOf(l).Items[item].SubItems[subItem].Text);
			return result;
		}

		public static uint GetItemData(CListCtrl* l, int item) => (uint)(int)ListOf(l).Items[item].Tag;

		public static CDragDropList* ConstructDragDropList(CDragDropList* l) => l;

		// Moves the dragged row, its texts and data, to the row under the point (the end below the last row) and selects it as the user would.
		public static void DragDropInsertAt(CDragDropList* l, int item, CPoint point)
		{
			List list = ListOf(l);
			ListViewItem target = list.GetItemAt(*(int*)&point, *(int*)((byte*)&point + 4)), row = list.Items[item];
			int to = target != null ? target.Index : list.Items.Count - 1;
			setting++;
			bool selected = row.Selected;
			list.Items.RemoveAt(item);
			list.Items.Insert(to, row);
			if (selected) list.Items[to].Selected = false;
			setting--;
			UserSelect(list, to);
		}

		public static void ResetContent(CComboBox* c)
		{
			setting++;
			((ComboBox)Window((CWnd*)c)).Items.Clear();
			setting--;
		}

		public static void SetSliderRange(CSliderCtrl* s, int min, int max, int redraw)
		{
			var t = (TrackBar)Window((CWnd*)s);
			t.Minimum = min;
			t.Maximum = max;
		}
	}
}
