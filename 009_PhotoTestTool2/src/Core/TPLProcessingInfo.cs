namespace PhotoTestTool2.Core;

/// <summary>One element of a processing run as it passes through the processing pipeline.</summary>
public class TPLProcessingInfo<T>
{
    public ProcessingInfo<T> procInfo;
    public TPLProcessingState state;
}

/// <summary>What one processing element renders: its test images.</summary>
public class ProcessingInfo<T>
{
    public List<T> testImages = [];
}

public enum TPLProcessingState
{
    Queued,
    Processing,
    Processed,
    Failed,
}
