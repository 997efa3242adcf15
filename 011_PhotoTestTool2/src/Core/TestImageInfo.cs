namespace PhotoTestTool2.Core;

public class TestImageInfo
{
}
