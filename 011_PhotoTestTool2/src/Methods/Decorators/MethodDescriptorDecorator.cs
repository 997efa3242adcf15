namespace PhotoTestTool2.Methods.Decorators;

public abstract class MethodDescriptorDecorator
{
}
