namespace PhotoTestTool2.Methods;

public abstract class MethodDescriptorBase
{
}
