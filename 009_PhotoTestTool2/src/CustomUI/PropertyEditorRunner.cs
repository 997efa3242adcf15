using System;
using System.Windows.Forms;

namespace PhotoTestTool2.CustomUI
{
    /// <summary>
    /// Runs the editor of an object's property outside the property grid, with extra services.
    /// </summary>
    public class PropertyEditorRunner
    {
        // b-editors: the smallest version its callers need; the editors it runs are a later issue.
        public PropertyEditorRunner(object instance, string propertyName, IServiceProvider provider, IWin32Window owner) => throw new NotImplementedException();

        public void AddService(Type serviceType, object service) => throw new NotImplementedException();

        public void Run() => throw new NotImplementedException();
    }
}
