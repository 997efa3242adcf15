using System.Reflection;

namespace PhotoTestTool2;

public static class ControlExtensions
{
    /// <summary>Runs <paramref name="func"/> with the wait cursor shown over <paramref name="control"/>.</summary>
    public static T RunWithWaitCursor<T>(this Control control, Func<T> func)
    {
        var previous = control.Cursor;
        control.Cursor = Cursors.WaitCursor;
        try
        {
            return func();
        }
        finally
        {
            control.Cursor = previous;
        }
    }

    public static void RunWithWaitCursor(this Control control, Action action) =>
        control.RunWithWaitCursor(() => { action(); return true; });

    public static void RunWithWaitCursor<T1, T2, T3>(this Control control, Action<T1, T2, T3> action, T1 arg1, T2 arg2, T3 arg3) =>
        control.RunWithWaitCursor(() => action(arg1, arg2, arg3));

    /// <summary>Turns on the protected DoubleBuffered of a control (e.g. a ListView) to stop flicker.</summary>
    public static void EnableDoubleBuffer(this Control control) =>
        typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(control, true);
}
