// The binder: gives every method of the built program that has no body (a DllImport or an
// unmanaged-implemented extern) a body that calls its stand-in, a static method of the same name
// and parameter types in a class of namespace Stubs. Methods already bound have a body and are
// left alone, so running it twice changes nothing more.
using System;
using System.Linq;
using Mono.Cecil;
using Mono.Cecil.Cil;

var path = args[0];
using var module = ModuleDefinition.ReadModule(path, new ReaderParameters { ReadWrite = true, ReadingMode = ReadingMode.Immediate });
var types = module.GetTypes().ToList();
var standIns = types.Where(t => t.Namespace == "Stubs").SelectMany(t => t.Methods)
	.Where(m => m.IsStatic && m.HasBody)
	.GroupBy(m => m.Name + "(" + string.Join(",", m.Parameters.Select(p => p.ParameterType.FullName)) + ")")
	.ToDictionary(g => g.Key, g => g.First());
int bound = 0, left = 0;
foreach (var method in types.Where(t => t.Namespace != "Stubs").SelectMany(t => t.Methods).Where(m => !m.HasBody && !m.IsAbstract && !m.IsRuntime))
{
	var key = method.Name + "(" + string.Join(",", method.Parameters.Select(p => p.ParameterType.FullName)) + ")";
	if (!standIns.TryGetValue(key, out var standIn))
	{
		left++;
		continue;
	}
	method.PInvokeInfo = null;
	method.Attributes &= ~MethodAttributes.PInvokeImpl;
	method.ImplAttributes = MethodImplAttributes.IL | MethodImplAttributes.Managed;
	method.Body = new MethodBody(method);
	var il = method.Body.GetILProcessor();
	foreach (var parameter in method.Parameters)
		il.Emit(OpCodes.Ldarg, parameter);
	il.Emit(OpCodes.Call, standIn);
	il.Emit(OpCodes.Ret);
	bound++;
}
module.Write();
Console.WriteLine($"binder: {bound} imports bound to stand-ins, {left} without a stand-in");
