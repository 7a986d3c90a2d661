// Stand-in for MFC's CString (the arena address of NUL-terminated UTF-16 text) and
// for the DataFlux string DfbString (the arena address of NUL-terminated UTF-8 text).
using System.Text;
using NativeInterop;

namespace Stubs
{
	internal static unsafe class Strings
	{
		static IAtlStringMgr* manager;

		public static string Get(void* s) => *(int*)s == 0 ? "" : new string((char*)*(int*)s);

		public static void Set(void* s, string text)
		{
			char* buffer = (char*)Crt.AllocateMemory((uint)(text.Length + 1) * 2);
			for (int i = 0; i < text.Length; i++) buffer[i] = text[i];
			int old = *(int*)s;
			*(int*)s = (int)buffer;
			Crt.FreeMemoryBlock((void*)old);
		}

		public static string Utf8(sbyte* s) => s == null ? "" : new string(s, 0, Length(s), Encoding.UTF8);

		public static int Length(sbyte* s)
		{
			int n = 0;
			while (s[n] != 0) n++;
			return n;
		}

		// Writes text as NUL-terminated UTF-8 into an out-buffer of the engine's 256 bytes.
		public static void Utf8(sbyte* buffer, string text, int size = 256)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			int n = System.Math.Min(bytes.Length, size - 1);
			for (int i = 0; i < n; i++) buffer[i] = (sbyte)bytes[i];
			buffer[n] = 0;
		}

		/// <summary>
		/// Here the manager is only a bare 4-byte allocation, unlike MFC, whose AfxGetStringManager
		/// returns a working string manager that allocates string data.
		/// </summary>
		public static IAtlStringMgr* AfxGetStringManager() => manager != null ? manager : manager = (IAtlStringMgr*)Crt.AllocateMemory(4);

		public static CSimpleString* AttachStringManager(CSimpleString* s, IAtlStringMgr* mgr)
		{
			*(int*)s = 0;
			Set(s, "");
			return s;
		}

		public static void ReleaseString(CString* s)
		{
			Crt.FreeMemoryBlock((void*)*(int*)s);
			*(int*)s = 0;
		}

		public static CString* AssignWideString(CString* s, ushort* text)
		{
			Set(s, text == null ? "" : new string((char*)text));
			return s;
		}

		public static CString* AssignStringObject(CString* s, CString* source)
		{
			Set(s, Get(source));
			return s;
		}

		/// <summary>
		/// This stub decodes the text as UTF-8, unlike CString, whose narrow-string assignment
		/// converts from the ANSI code page.
		/// </summary>
		public static CString* AssignAnsiString(CString* s, sbyte* text)
		{
			Set(s, Utf8(text));
			return s;
		}

		public static CString* ToWideString(CString* s, sbyte* text)
		{
			*(int*)s = 0;
			Set(s, Utf8(text));
			return s;
		}

		public static ushort* GetStringBufferW(CSimpleString* s) => (ushort*)*(int*)s;
		public static bool IsStringEmpty(CSimpleString* s) => Get(s).Length == 0;

		public static DfbString* ConstructDfbString(DfbString* s)
		{
			*(int*)s = 0;
			return AssignDfbString(s, null);
		}

		public static DfbString* AssignDfbString(DfbString* s, ushort* text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text == null ? "" : new string((char*)text));
			sbyte* buffer = (sbyte*)Crt.AllocateMemory((uint)bytes.Length + 1);
			for (int i = 0; i < bytes.Length; i++) buffer[i] = (sbyte)bytes[i];
			FreeDfbString(s);
			*(int*)s = (int)buffer;
			return s;
		}

		public static sbyte* GetDfbStringBuffer(DfbString* s) => (sbyte*)*(int*)s;

		public static void FreeDfbString(DfbString* s)
		{
			Crt.FreeMemoryBlock((void*)*(int*)s);
			*(int*)s = 0;
		}
	}
}
