namespace PhotoTestTool2.Methods;

public class LightSource
{
}
