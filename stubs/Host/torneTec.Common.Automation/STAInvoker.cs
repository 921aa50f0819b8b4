// Host stand-in: plain replacement of the absent host program's torneTec.Common.Automation types, only what the plug-in calls.
using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace torneTec.Common.Automation;

// Runs automation calls on the thread that created the invoker (the UI thread). A call from
// another thread is sent there through Control.Invoke on a hidden control of that thread and
// waits for it; the owning thread must pump messages meanwhile.
public class STAInvoker
{
    public delegate T STACallWrapper<T>();
    public delegate TResult STACallWrapper<TResult, TArg>(TArg arg);
    public delegate void STACallWrapperVoid();
    public delegate void STACallWrapperVoid<T>(T arg);

    [ThreadStatic] private static Control s_Marshaler;

    private readonly Thread m_Thread = Thread.CurrentThread;
    private readonly Control m_Marshaler = s_Marshaler ??= NewMarshaler();

    private static Control NewMarshaler()
    {
        Control control = new Control();
        _ = control.Handle;   // the handle binds the control to this thread
        return control;
    }

    public bool InvokeRequired => Thread.CurrentThread != m_Thread;

    public T Call<T>(STACallWrapper<T> method)
    {
        T result = default;
        Run(() => result = method());
        return result;
    }

    public TResult Call<TResult, TArg>(STACallWrapper<TResult, TArg> method, TArg arg)
    {
        TResult result = default;
        Run(() => result = method(arg));
        return result;
    }

    public void Call(STACallWrapperVoid method) => Run(() => method());

    public void Call<T>(STACallWrapperVoid<T> method, T arg) => Run(() => method(arg));

    private void Run(Action call)
    {
        if (!InvokeRequired)
        {
            call();
            return;
        }
        ExceptionDispatchInfo error = null;
        m_Marshaler.Invoke((MethodInvoker)(() =>
        {
            try { call(); }
            catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
        }));
        error?.Throw();
    }
}

// Marks a call as coming from automation for the duration of a using block. Nothing in the
// plug-in reads the mark, so the stand-in keeps no state.
public sealed class AutomationFlag : IDisposable
{
    public AutomationFlag(bool value) { }

    public void Dispose() { }
}
