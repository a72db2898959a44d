/*
 * Bridges property reads and writes from the CefV8Value model onto a WebKit WebScriptObject. Reads
 * go through key-value lookup and wrap the native result as a V8 value. Writes convert the V8
 * value to an NSObject and set it under the key. Each call catches any exception, reports it as a
 * string and returns false rather than letting it escape.
 */
using System;
using AppKit;
using Foundation;
using WebKit;

namespace Xilium.CefGlue
{
    internal class CefV8WebScriptObjectAccessor : CefV8Accessor
    {
        /// <summary>
        /// The script object whose keys every Get and Set on this accessor resolve against.
        /// </summary>
        internal WebScriptObject webScriptObject;

        internal CefV8WebScriptObjectAccessor(WebScriptObject webScriptObject)
        {
            this.webScriptObject = webScriptObject;
        }

        /// <summary>
        /// The obj argument is not consulted; the name is always looked up on the wrapped script
        /// object.
        /// </summary>
        protected override bool Get(string name, CefV8Value obj, out CefV8Value returnValue, out string exception)
        {
            try
            {
                NSObject nativeValue = CefUtility.ValueForKey(webScriptObject, name);
                returnValue = CefV8Value.FromNSObject(webScriptObject, nativeValue);
                // Stores the key name on the result, so a value that turns out to be callable
                // knows which member it came from.
                returnValue.functionName = name;

                exception = null;
                return true;
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, becomes the message handed
                // back to the caller.
                exception = ex.ToString();
            }

            // A failed read still yields a value: undefined, together with false.
            returnValue = CefV8Value.CreateUndefined();
            return false;
        }

        protected override bool Set(string name, CefV8Value obj, CefV8Value value, out string exception)
        {
            try
            {
                ((NSObject)webScriptObject).SetValueForKey(value.ToNSObject(), new NSString(name));
                exception = null;
                return true;
            }
            catch (Exception ex)
            {
                exception = ex.ToString();
            }

            // Reached only when the conversion or the key-value write threw.
            return false;
        }


        public override string ToString() => string.Format("[CefV8WebScriptObjectAccessor objType={0}]", webScriptObject.GetType().Name);
    }
}
