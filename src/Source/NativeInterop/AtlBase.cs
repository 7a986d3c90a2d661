using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NativeInterop
{
	[DebugInfoInPDB]
	[MiscellaneousBits(64)]
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct NativeValue
	{
		[SpecialName]
		public static unsafe void AssignFrom(NativeValue* target, NativeValue* source)
		{
			Module1.AssignStringObject(target, source);
		}

		[SpecialName]
		public static unsafe void Release(NativeValue* target)
		{
			Module1.ReleaseString(target);
		}
	}
}
