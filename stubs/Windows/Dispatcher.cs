/*
 * Stands in for WPF's System.Windows.Threading.Dispatcher (WindowsBase) in the Mono build, where
 * that class throws on BeginInvoke and is never pumped by a WinForms message loop. Each thread has
 * one, bound to a hidden control made on that thread, so work queued here runs in that thread's
 * WinForms message loop.
 */
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace System.Windows.Threading
{
    public sealed class Dispatcher
    {
        [ThreadStatic]
        static Dispatcher current;

        readonly Control control = new Control();
        bool shutdown;

        public Thread Thread { get; }

        Dispatcher()
        {
            Thread = Thread.CurrentThread;
            control.CreateControl();
            control.BeginInvoke(new Action(QuitHere));
        }

        /// <summary>
        /// Mono's Application.ExitThread posts its quit to the thread that made the first window
        /// unless the running ApplicationContext has a MainForm with a window. A hidden one, marked
        /// loaded so that the thread's timers still run, makes the quit end this thread's loop.
        /// </summary>
        static void QuitHere()
        {
            const BindingFlags any = BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var thread = typeof(Forms.Application).GetNestedType("MWFThread", any);
            var context = (ApplicationContext)thread?.GetProperty("Context", any).GetValue(thread.GetProperty("Current", any).GetValue(null));
            if (context == null || context.MainForm != null) return;
            var form = new Form();
            form.Handle.ToString();
            typeof(Form).GetField("is_loaded", any).SetValue(form, true);
            context.MainForm = form;
        }

        public static Dispatcher CurrentDispatcher
        {
            get { return current ?? (current = new Dispatcher()); }
        }

        /// <summary>
        /// Queues the call and returns at once; after InvokeShutdown calls are dropped.
        /// </summary>
        public void BeginInvoke(Delegate method, params object[] args)
        {
            // Mono drops an exception thrown in a BeginInvoke call; it is handed on as unhandled.
            if (!shutdown) control.BeginInvoke(new Action(() =>
            {
                try { method.DynamicInvoke(args); }
                catch (TargetInvocationException e) { Forms.Application.OnThreadException(e.InnerException); }
            }));
        }

        /// <summary>
        /// Runs the call on the dispatcher's thread and waits for it; on that thread it runs at
        /// once.
        /// </summary>
        public object Invoke(Delegate method, params object[] args)
        {
            return control.Invoke(method, args);
        }

        public T Invoke<T>(Func<T> callback)
        {
            return (T)control.Invoke(callback);
        }

        public void InvokeShutdown()
        {
            shutdown = true;
            control.Dispose();
        }
    }
}
