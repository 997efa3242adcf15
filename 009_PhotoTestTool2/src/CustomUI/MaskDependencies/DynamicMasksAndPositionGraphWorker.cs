using System;
using Microsoft.Msagl.Drawing;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.CustomUI.MaskDependencies
{
    /// <summary>The graph of the layers' dynamic masks and positions together.</summary>
    public class DynamicMasksAndPositionGraphWorker : GraphWorkerBase
    {
        public Graph CreateSimpleGraph(TemplateOrientationInfo info) => throw new NotImplementedException();
    }
}
