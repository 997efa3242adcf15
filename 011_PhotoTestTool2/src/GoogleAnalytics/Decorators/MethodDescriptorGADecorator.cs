/*
 * Wraps a filter-method descriptor so that each created method is reported as a "create filter"
 * analytics event. The label is the full runtime type name. A null result is passed through
 * without an event.
 */
using PhotoTestTool2.CustomUI.CollectionEditor;
using PhotoTestTool2.Methods;
using PhotoTestTool2.Methods.Decorators;
using System;

namespace PhotoTestTool2.GoogleAnalytics.Decorators
{
    public class MethodDescriptorGADecorator : MethodDescriptorDecorator
    {
        public MethodDescriptorGADecorator(IItemDescriptor<SQMethodBase> component) : base(component)
        {
        }

        public override SQMethodBase Create()
        {
            SQMethodBase method = base.Create();

            if (method != null)
                GA.FilterEditorEvent.Send("create filter", method.GetType().ToString());

            return method;
        }

        public override SQMethodBase CreateSilent(Type type)
        {
            // Reports the same action as Create, so the two creation paths cannot be told apart in
            // the recorded events.
            SQMethodBase method = base.CreateSilent(type);

            if (method != null)
                GA.FilterEditorEvent.Send("create filter", method.GetType().ToString());

            return method;
        }
    }
}
