// Stand-in for the C runtime pieces the program calls (memory, pointer encoding, exit handling),
// and for its memory: one arena mapped below 2 GiB, so that an address survives a trip through
// the 4-byte slots of this 32-bit program (DESIGN.md section 3).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Stubs
{
	internal static unsafe class Crt
	{
		const long ArenaBase = 0x10000000, ArenaSize = 0x10000000;
		static byte* next, end;
		static readonly Dictionary<int, Stack<IntPtr>> freeBlocks = new Dictionary<int, Stack<IntPtr>>();
		static readonly IntPtr cookie = (IntPtr)new Random().Next(1, int.MaxValue);

		[DllImport("libc", SetLastError = true)]
		static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

		// Blocks carry their size class (a power of two) in the 8 bytes before them and come back zeroed.
		public static void* AllocateMemory(uint size)
		{
			int cls = 16;
			while (cls < size + 8) cls <<= 1;
			byte* block;
			if (freeBlocks.TryGetValue(cls, out var stack) && stack.Count > 0)
				block = (byte*)stack.Pop();
			else
			{
				if (next == null)
				{
					var at = mmap((IntPtr)ArenaBase, (UIntPtr)ArenaSize, 3, 0x02 | 0x20 | 0x100000, -1, IntPtr.Zero);
					if ((long)at != ArenaBase) throw new OutOfMemoryException("the arena below 2 GiB cannot be mapped");
					next = (byte*)at;
					end = next + ArenaSize;
				}
				if (next + cls > end) throw new OutOfMemoryException();
				block = next;
				next += cls;
			}
			*(int*)block = cls;
			for (int i = 8; i < cls; i++) block[i] = 0;
			return block + 8;
		}

		public static void FreeMemoryBlock(void* p)
		{
			if (p == null) return;
			byte* block = (byte*)p - 8;
			int cls = *(int*)block;
			if (!freeBlocks.TryGetValue(cls, out var stack)) freeBlocks[cls] = stack = new Stack<IntPtr>();
			stack.Push((IntPtr)block);
		}

		public static void delete(void* p) => FreeMemoryBlock(p);
		public static void FreeMemory(void* p) => FreeMemoryBlock(p);
		/// <summary>
		/// Unlike CRT calloc, which returns null on failure or when count times size overflows,
		/// this stub throws and lets the product wrap.
		/// </summary>
		public static void* calloc(uint count, uint size) => AllocateMemory(count * size);

		public static void* _recalloc(void* p, uint count, uint size)
		{
			void* block = AllocateMemory(count * size);
			if (p != null)
			{
				long old = *(int*)((byte*)p - 8) - 8;
				Buffer.MemoryCopy(p, block, count * size, Math.Min(old, count * size));
				FreeMemoryBlock(p);
			}
			return block;
		}

		public static void* _encode_pointer(void* p) => (void*)((long)p ^ (long)cookie);
		public static void* _decode_pointer(void* p) => (void*)((long)p ^ (long)cookie);
		public static void* _encoded_null() => _encode_pointer(null);
		public static void RegisterExitHandler(EventHandler handler) => AppDomain.CurrentDomain.ProcessExit += handler;
		public static void ReportManagedError(string message, Exception exception) => throw new InvalidOperationException(message, exception);

		public static void AddSuppressedException(Exception exception, Exception suppressed)
		{
			if (exception != null) exception.Data["suppressed"] = suppressed;
		}

		/// <summary>
		/// Unlike CRT _cexit, which also runs registered exit functions, this stub only flushes
		/// standard output.
		/// </summary>
		public static void _cexit() => Console.Out.Flush();

		/// <summary>
		/// This stub returns 0 on overflow, where CRT _wtoi gives INT_MAX or INT_MIN.
		/// </summary>
		public static int _wtoi(ushort* s)
		{
			string text = new string((char*)s).TrimStart();
			int i = text.Length > 0 && (text[0] == '-' || text[0] == '+') ? 1 : 0;
			while (i < text.Length && char.IsDigit(text[i])) i++;
			return int.TryParse(text.Substring(0, i), out int value) ? value : 0;
		}
	}
}
