// Stand-in for the message dispatch of the Objective-C runtime (objc_msgSend): a message sent to an
// object's handle runs the method, property or field its class marks with [Export("selector")].
using System.Reflection;
using System.Runtime.ExceptionServices;
using Foundation;

namespace ObjCRuntime;

internal static class MessageSender
{
	private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	/// <summary>
	/// Sends the message and returns what the method returns; an unknown receiver (nil) answers
	/// null, as messages to nil do.
	/// </summary>
	public static object? Send(IntPtr receiver, IntPtr selector, params object?[] args)
	{
		var target = NSObject.Resolve(receiver, out var startType);
		if (target == null)
		{
			return null;
		}
		var name = Selector.NameOf(selector) ?? string.Empty;
		var member = Find(startType, name);
		if (member == null)
		{
			throw new ObjCException(new NSException("NSInvalidArgumentException", $"-[{target.GetType().Name} {name}]: unrecognized selector sent to instance {target.Handle}", null));
		}
		try
		{
			switch (member)
			{
				case MethodInfo method:
					// Here an exported static method also answers a message sent to an instance;
					// in Objective-C a static export is a class method, reached only through the
					// class.
					return method.Invoke(method.IsStatic ? null : target, Convert(method.GetParameters(), args));
				case PropertyInfo property when name.StartsWith("set", StringComparison.Ordinal) && name.EndsWith(":", StringComparison.Ordinal):
					property.SetValue(target, ConvertArgument(args.Length > 0 ? args[0] : null, property.PropertyType));
					return null;
				case PropertyInfo property:
					return property.GetValue(target);
				case FieldInfo field:
					return field.GetValue(target);
			}
		}
		catch (TargetInvocationException ex) when (ex.InnerException != null)
		{
			Runtime.OnMarshalManagedException(ex.InnerException);
			ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
		}
		return null;
	}

	public static bool Responds(Type type, string selector) => Find(type, selector) != null;

	/// <summary>
	/// Key-value coding through an exported property of the key's name.
	/// </summary>
	public static bool TryGetProperty(NSObject target, string key, out NSObject? value)
	{
		// Narrower than valueForKey:, which also tries get and is accessors and instance
		// variables, wraps scalars in NSNumber and throws for an unknown key; here a miss just
		// gives false.
		if (Find(target.GetType(), key) is PropertyInfo property && property.CanRead && typeof(NSObject).IsAssignableFrom(property.PropertyType))
		{
			value = (NSObject?)property.GetValue(target);
			return true;
		}
		value = null;
		return false;
	}

	public static bool TrySetProperty(NSObject target, string key, NSObject? value)
	{
		// Likewise setValue:forKey: falls back to instance variables and throws for an unknown
		// key, while only an exported setter of a fitting type is taken here.
		if (key.Length > 0 && Find(target.GetType(), "set" + char.ToUpperInvariant(key[0]) + key.Substring(1) + ":") is PropertyInfo property && property.CanWrite && (value == null || property.PropertyType.IsInstanceOfType(value)))
		{
			property.SetValue(target, value);
			return true;
		}
		return false;
	}

	public static IntPtr ToNative(object? value)
	{
		switch (value)
		{
			case null:
				return IntPtr.Zero;
			case NSObject obj:
				return obj.Handle;
			case Selector sel:
				return sel.Handle;
			case NativeHandle h:
				return h;
			case IntPtr p:
				return p;
			case bool b:
				return new IntPtr(b ? 1 : 0);
			case string s:
				return new NSString(s).Handle;
			case Enum e:
				return new IntPtr(System.Convert.ToInt64(e));
			case nfloat f:
				return new IntPtr((long)f);
			default:
				return new IntPtr(System.Convert.ToInt64(value));
		}
	}

	private static MemberInfo? Find(Type? type, string selector)
	{
		for (; type != null && type != typeof(object); type = type.BaseType)
		{
			foreach (var member in type.GetMembers(Members))
			{
				foreach (ExportAttribute export in member.GetCustomAttributes(typeof(ExportAttribute), false))
				{
					if (export.Selector == selector)
					{
						return member;
					}
					if (member is PropertyInfo && export.Selector is { Length: > 0 } getter
						&& selector == "set" + char.ToUpperInvariant(getter[0]) + getter.Substring(1) + ":")
					{
						return member;
					}
				}
			}
		}
		return null;
	}

	private static object?[] Convert(ParameterInfo[] parameters, object?[] args)
	{
		var result = new object?[parameters.Length];
		for (int i = 0; i < parameters.Length; i++)
		{
			result[i] = ConvertArgument(i < args.Length ? args[i] : null, parameters[i].ParameterType);
		}
		return result;
	}

	private static object? ConvertArgument(object? arg, Type type)
	{
		if (arg == null)
		{
			return type.IsValueType ? Activator.CreateInstance(type) : null;
		}
		if (type.IsInstanceOfType(arg))
		{
			return arg;
		}
		var pointer = arg switch
		{
			IntPtr p => p,
			NativeHandle h => (IntPtr)h,
			_ => (IntPtr?)null,
		};
		if (pointer.HasValue)
		{
			if (typeof(NSObject).IsAssignableFrom(type))
			{
				return Runtime.GetNSObject(pointer.Value);
			}
			if (type == typeof(Selector))
			{
				return new Selector(pointer.Value);
			}
			if (type == typeof(NativeHandle))
			{
				return new NativeHandle(pointer.Value);
			}
			if (type == typeof(string))
			{
				return Runtime.GetNSObject(pointer.Value)?.ToString();
			}
			arg = pointer.Value.ToInt64();
		}
		if (type.IsEnum)
		{
			return Enum.ToObject(type, System.Convert.ToInt64(arg));
		}
		if (type == typeof(nfloat))
		{
			return new nfloat(System.Convert.ToDouble(arg));
		}
		if (type == typeof(IntPtr))
		{
			return new IntPtr(System.Convert.ToInt64(arg));
		}
		return System.Convert.ChangeType(arg, type);
	}
}
