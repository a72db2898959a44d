using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Serialization;
using MailClient.BinaryAccountConfiguration.Dto;

namespace MailClient.Accounts;

/// <summary>
/// Binds the classes named in account data of versions before 9.1 for reading: framework types
/// and enums that still exist bind to themselves; every other class of the product binds to a
/// subclass of SerializedObject made for its name, which keeps the members it was written with.
/// </summary>
public class Binder : SerializationBinder
{
	private static readonly Dictionary<string, Type> boundTypes = new Dictionary<string, Type>(StringComparer.Ordinal);
	private static readonly Dictionary<Type, string> originalNames = new Dictionary<Type, string>();
	private static ModuleBuilder? module;

	public override Type? BindToType(string assemblyName, string typeName)
	{
		if (!typeName.StartsWith("MailClient.", StringComparison.Ordinal))
			return null;

		Type? current = typeof(Binder).Assembly.GetType(typeName, false);
		if (current != null && (current.IsEnum || current.IsPrimitive))
			return current;

		lock (boundTypes)
		{
			if (!boundTypes.TryGetValue(typeName, out Type? bound))
			{
				bound = DefineSubclass(typeName);
				boundTypes[typeName] = bound;
				originalNames[bound] = typeName;
			}
			return bound;
		}
	}

	/// <summary>The old class name a bound subclass stands for.</summary>
	public static string GetOriginalTypeName(Type boundType)
	{
		lock (boundTypes)
			return originalNames.TryGetValue(boundType, out string? name) ? name : boundType.FullName ?? boundType.Name;
	}

	private static Type DefineSubclass(string typeName)
	{
		module ??= AppDomain.CurrentDomain
			.DefineDynamicAssembly(new AssemblyName("MailClient.BinaryAccountConfiguration.Bound"), AssemblyBuilderAccess.Run)
			.DefineDynamicModule("Bound");

		TypeBuilder type = module.DefineType("Bound" + boundTypes.Count + "_" + typeName.Replace('.', '_').Replace('+', '_'),
			TypeAttributes.Public | TypeAttributes.Class | TypeAttributes.Serializable, typeof(SerializedObject));
		Type[] parameters = { typeof(SerializationInfo), typeof(StreamingContext) };
		ConstructorInfo baseConstructor = typeof(SerializedObject).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, parameters, null)!;
		ConstructorBuilder constructor = type.DefineConstructor(MethodAttributes.Family, CallingConventions.Standard, parameters);
		ILGenerator il = constructor.GetILGenerator();
		il.Emit(OpCodes.Ldarg_0);
		il.Emit(OpCodes.Ldarg_1);
		il.Emit(OpCodes.Ldarg_2);
		il.Emit(OpCodes.Call, baseConstructor);
		il.Emit(OpCodes.Ret);
		return type.CreateType()!;
	}
}
