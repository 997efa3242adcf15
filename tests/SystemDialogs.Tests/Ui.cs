namespace SystemDialogs.Tests;

/// <summary>
/// Runs a test body on its own STA thread, and acts on the modal form that is open while it runs, once the form
/// has stood for a tick (a loaded machine may still be filling it) and again on each later tick while it stays.
/// </summary>
internal static class Ui
{
    public static T Run<T>(Func<T> body, Action<Form> onDialog)
    {
        T result = default!;
        Exception? error = null;
        var thread = new Thread(() =>
        {
            using var timer = new System.Windows.Forms.Timer { Interval = 500 };
            Form? seen = null;
            timer.Tick += (_, _) =>
            {
                Form? dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (dialog != null && dialog == seen)
                {
                    onDialog(dialog);
                }
                seen = dialog;
            };
            timer.Start();
            try { result = body(); }
            catch (Exception ex) { error = ex; }
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "the dialog was not closed");
        if (error != null) throw new Exception("UI thread failed", error);
        return result;
    }

    public static IEnumerable<Control> All(Control root)
        => root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
}
