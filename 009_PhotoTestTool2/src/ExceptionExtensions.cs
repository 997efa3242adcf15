namespace PhotoTestTool2;

public static class ExceptionExtensions
{
    /// <summary>The messages of all the exceptions inside, one a line.</summary>
    public static string ToErrorMessage(this AggregateException ae) =>
        string.Join(Environment.NewLine, ae.Flatten().InnerExceptions.Select(e => e.Message));
}
