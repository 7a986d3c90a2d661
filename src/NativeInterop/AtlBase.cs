/*
 * Defines an opaque 4-byte native string value whose copy and release work on raw pointers and
 * pass straight to Module1 routines.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NativeInterop
{
	[DebugInfoInPDB]
	[MiscellaneousBits(64)]
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct CString
	{
		[SpecialName]
		public static unsafe void AssignFrom(CString* target, CString* source)
		{
			Module1.AssignStringObject(target, source);
		}

		[SpecialName]
		public static unsafe void Release(CString* target)
		{
			// The struct declares no managed fields, so all cleanup happens in this native call.
			Module1.ReleaseString(target);
		}
	}
}
