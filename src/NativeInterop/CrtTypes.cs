/*
 * Enums for start-up progress and fieldless fixed-size structs. InitializeModule moves
 * __enative_startup_state from __initializing to __initialized, IsAppDomainInitPending compares
 * against Progress.State.Finished, and LanguageSupport reserves 4 bytes for a stack local in Main.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace NativeInterop
{
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 28)]
	internal struct CObList
	{
		[NativeCppClass]
		[StructLayout(LayoutKind.Sequential, Size = 12)]
		internal struct CNode
		{
		}
	}


	internal enum df_enc_type
	{
		DF_ENC_UTF8 = 0
	}


	internal enum __enative_startup_state
	{
		__uninitialized,
		__initializing,
		__initialized
	}


	internal static class CrtDetails
	{
		internal static class Progress
		{
			internal enum State
			{
				NotStarted,
				Started,
				Finished
			}
		}


		[NativeCppClass]
		[StructLayout(LayoutKind.Sequential, Size = 4)]
		internal struct LanguageSupport
		{
		}


		internal class ThisModule
		{
		}
	}
}
