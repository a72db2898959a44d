// Stand-in for macOS Foundation's NSObject: the root object. Each instance gets a handle in a
// process-wide registry (so handles map back to objects), keeps key-value coded values, and answers
// the selectors its class exports (see ObjCRuntime.MessageSender).
using System.Windows.Forms;
using ObjCRuntime;

namespace Foundation;

public class NSObject : IDisposable
{
	private static readonly object registryLock = new object();
	private static readonly Dictionary<IntPtr, WeakReference> registry = new Dictionary<IntPtr, WeakReference>();
	private static long lastHandle = 0x100000;
	private static Control? mainThreadControl;

	private NativeHandle handle;
	private NativeHandle superHandle;
	private Dictionary<string, NSObject?>? values;

	public NSObject()
	{
		Handle = NewHandle();
	}

	/// <summary>
	/// Leaves the initialisation to a later init message; the handle is allocated at once so that
	/// message can be sent to it.
	/// </summary>
	protected NSObject(NSObjectFlag x)
	{
		Handle = NewHandle();
	}

	protected NSObject(NativeHandle handle)
	{
		Handle = handle == NativeHandle.Zero ? NewHandle() : handle;
	}

	/// <summary>
	/// Zero once the object is disposed.
	/// </summary>
	public NativeHandle Handle
	{
		get => handle;
		protected set
		{
			lock (registryLock)
			{
				if (handle != NativeHandle.Zero && registry.TryGetValue(handle, out var old) && old.Target == this)
				{
					registry.Remove(handle);
				}
				handle = value;
				if (value != NativeHandle.Zero)
				{
					registry[value] = new WeakReference(this);
				}
			}
		}
	}

	/// <summary>
	/// A handle that sends messages to the implementation of the base class, skipping the
	/// overrides of this object's own class.
	/// </summary>
	public NativeHandle SuperHandle
	{
		get
		{
			lock (registryLock)
			{
				if (superHandle == NativeHandle.Zero)
				{
					superHandle = NewHandle();
					registry[superHandle] = new WeakReference(new SuperReference(this));
				}
				return superHandle;
			}
		}
	}

	/// <summary>
	/// True when the object is of a class of the framework itself rather than a subclass of the
	/// application.
	/// </summary>
	public bool IsDirectBinding => GetType().Assembly == typeof(NSObject).Assembly;

	public virtual bool RespondsToSelector(Selector sel) => sel != null && MessageSender.Responds(GetType(), sel.Name);

	public virtual NSObject? ValueForKey(NSString key)
	{
		if (MessageSender.TryGetProperty(this, key.ToString(), out var value))
		{
			return value;
		}
		lock (this)
		{
			return values != null && values.TryGetValue(key.ToString(), out var stored) ? stored : null;
		}
	}

	public virtual void SetValueForKey(NSObject? value, NSString key)
	{
		if (MessageSender.TrySetProperty(this, key.ToString(), value))
		{
			return;
		}
		lock (this)
		{
			(values ??= new Dictionary<string, NSObject?>())[key.ToString()] = value;
		}
	}

	/// <summary>
	/// Runs the action on the thread that first used the framework (the application's main
	/// thread) through its Windows Forms message loop.
	/// </summary>
	public void BeginInvokeOnMainThread(Action action)
	{
		var control = mainThreadControl;
		if (control != null && control.IsHandleCreated && !control.IsDisposed)
		{
			control.BeginInvoke(action);
		}
		else
		{
			var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.IsHandleCreated && !f.IsDisposed);
			if (form != null)
			{
				form.BeginInvoke(action);
			}
			else
			{
				ThreadPool.QueueUserWorkItem(_ => action());
			}
		}
	}

	/// <summary>
	/// Called by NSApplication when it is created, on the main thread.
	/// </summary>
	internal static void CaptureMainThread()
	{
		if (mainThreadControl == null)
		{
			var control = new Control();
			control.CreateControl();
			var _ = control.Handle;
			mainThreadControl = control;
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	protected virtual void Dispose(bool disposing)
	{
		lock (registryLock)
		{
			if (superHandle != NativeHandle.Zero)
			{
				registry.Remove(superHandle);
				superHandle = NativeHandle.Zero;
			}
		}
		Handle = NativeHandle.Zero;
	}

	internal static NSObject? Lookup(IntPtr handle)
	{
		if (handle == IntPtr.Zero)
		{
			return null;
		}
		lock (registryLock)
		{
			return registry.TryGetValue(handle, out var reference) ? reference.Target as NSObject : null;
		}
	}

	/// <summary>
	/// The object a message sent to the handle goes to, and the class where the search for the
	/// implementation starts.
	/// </summary>
	internal static NSObject? Resolve(IntPtr handle, out Type startType)
	{
		object? target = null;
		if (handle != IntPtr.Zero)
		{
			lock (registryLock)
			{
				if (registry.TryGetValue(handle, out var reference))
				{
					target = reference.Target;
				}
			}
		}
		switch (target)
		{
			case SuperReference super:
				startType = super.Target.GetType().BaseType;
				return super.Target;
			case NSObject obj:
				startType = obj.GetType();
				return obj;
			default:
				startType = typeof(NSObject);
				return null;
		}
	}

	private static NativeHandle NewHandle()
	{
		lock (registryLock)
		{
			if (registry.Count > 0 && (lastHandle & 0xFFFF0) == 0)
			{
				// Drops the entries of collected objects now and then.
				foreach (var dead in registry.Where(p => !p.Value.IsAlive).Select(p => p.Key).ToList())
				{
					registry.Remove(dead);
				}
			}
			lastHandle += 0x10;
			return new IntPtr(lastHandle);
		}
	}

	private sealed class SuperReference
	{
		public SuperReference(NSObject target)
		{
			Target = target;
		}

		public NSObject Target { get; }
	}
}
