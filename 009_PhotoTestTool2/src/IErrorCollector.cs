namespace PhotoTestTool2;

/// <summary>Collects the errors that processing reports, possibly from worker threads.</summary>
public interface IErrorCollector
{
    void ReportError(string message);

    void Reset();
}
