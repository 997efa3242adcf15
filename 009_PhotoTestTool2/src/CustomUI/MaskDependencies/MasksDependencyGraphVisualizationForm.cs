/*
 * Shows a dependency graph built from template orientation info in an MSAGL viewer, with a legend
 * image in the corner. Two static factories pick the variant: masks and positions together, or
 * positions only with an optional highlighted cycle. Both variants chain to the bool constructor,
 * which runs InitializeComponent before the graph is set. The legend image is owned by the form's
 * image box and is disposed when it is replaced or when the form is disposed. Mouse handlers
 * switch the viewer into panning for presses on empty space.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CoreUI.GoogleAnalytics;
using Microsoft.Msagl.Drawing;
using Microsoft.Msagl.GraphViewerGdi;
using Color = Microsoft.Msagl.Drawing.Color;
using Graph = Microsoft.Msagl.Drawing.Graph;

namespace PhotoTestTool2.CustomUI.MaskDependencies
{
    public partial class MasksDependencyGraphVisualizationForm : GATrackedForm
    {
        #region Static Methods

        public static MasksDependencyGraphVisualizationForm CreateMasksAndPositionDependencyGraphVisualizationForm(TemplateExport.TemplateOrientationInfo info)
        {
            return new MasksDependencyGraphVisualizationForm(info);
        }

        /// <summary>
        /// A null cycleFound builds the worker in its no-cycle mode; a list is passed on to be
        /// highlighted after the graph is set.
        /// </summary>
        public static MasksDependencyGraphVisualizationForm CreatePositionDependencyGraphVisualizationForm(
            TemplateExport.TemplateOrientationInfo info,
            TemplateExport.TemplateLayerInfoBase editedLayer,
            TemplateExport.DynamicMaskGeometry editedGeometry,
            List<TemplateExport.TemplateLayerInfoBase> cycleFound = null)
        {
            return new MasksDependencyGraphVisualizationForm(info, editedLayer, editedGeometry, cycleFound);
        }

        #endregion Static Methods

        #region Constructors and destructors

        /// <summary>
        /// Each variant appends its own suffix to the analytics screen name set by
        /// InitializeComponent.
        /// </summary>
        private MasksDependencyGraphVisualizationForm(TemplateExport.TemplateOrientationInfo info) : this(true)
        {
            GoogleAnalyticsScreenName += "_positions_and_masks";

            DynamicMasksAndPositionGraphWorker graphWorker = new();
            Graph newlyCreatedGraph = graphWorker.CreateSimpleGraph(info);

            this.gViewer1.Graph = newlyCreatedGraph;

            Stream legendStream = graphWorker.DrawAndSaveLegend();
            this.UpdateLegend(legendStream);
        }

        private MasksDependencyGraphVisualizationForm(TemplateExport.TemplateOrientationInfo info, TemplateExport.TemplateLayerInfoBase editedLayer, TemplateExport.DynamicMaskGeometry editedGeometry, List<TemplateExport.TemplateLayerInfoBase> cycleFound)
            : this(true)
        {
            GoogleAnalyticsScreenName += "_positions_only";

            // The flag tells the worker whether a cycle was supplied.
            DynamicPositionGraphWorker graphWorker = new(cycleFound is not null);
            Graph newlyCreatedGraph = graphWorker.CreateSimpleGraph(info, editedLayer, editedGeometry);

            gViewer1.Graph = newlyCreatedGraph;
            GraphWorkerBase.HighlightCycle(cycleFound, gViewer1.Graph);

            Stream legendStream = graphWorker.DrawAndSaveLegend();
            this.UpdateLegend(legendStream);
        }

        private MasksDependencyGraphVisualizationForm(bool showLegend)
        {
            this.InitializeComponent();

            this.btnCancel.Text = Properties.StringResources.MultiPhotoButtonClose;
            this.LegendImageBox.Visible = showLegend;
        }

        #endregion Constructors and destructors

        #region Private methods

        /// <summary>
        /// The box is made 10 px larger than the legend in each dimension. The previous image is
        /// disposed before it is replaced. The stream is not closed here, because Image.FromStream
        /// needs it open for the life of the image.
        /// </summary>
        private void UpdateLegend(Stream legend)
        {
            Image legendImage = Image.FromStream(legend);

            this.LegendImageBox.Height = legendImage.Height + 10;
            this.LegendImageBox.Width = legendImage.Width + 10;

            this.LegendImageBox.Image?.Dispose();

            this.LegendImageBox.Image = legendImage;
        }

        #endregion Private methods

        #region Event handlers

        /// <summary>
        /// Panning is enabled only when the press lands on no graph object, so dragging empty space
        /// pans the view while presses on nodes keep their normal behaviour; MouseUp switches it
        /// off again.
        /// </summary>
        private void gViewer1_MouseDown(object sender, MouseEventArgs e)
        {
            this.gViewer1.PanButtonPressed = this.gViewer1.ObjectUnderMouseCursor == null;
        }

        private void gViewer1_MouseUp(object sender, MouseEventArgs e)
        {
            this.gViewer1.PanButtonPressed = false;
        }

        #endregion Event handlers

        #region Dispose overrides

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The legend image was created by UpdateLegend and belongs to this form, so it is
                // disposed here along with the designer components.
                this.LegendImageBox.Image?.Dispose();
                this.components?.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose overrides
    }
}
