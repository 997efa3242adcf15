using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ControlLibrary.Properties;
using ControlLibrary.Utils.Shapes;

using GeometryPrimitives;
using SpriteLib;

namespace ControlLibrary.Sprite
{
  /// <summary>
  /// Sprite face control that allow to place face and control it location
  /// </summary>
  public class SpriteFaceControl : SpriteControlBase
  {
    /// <summary>
    /// Pen for the mass center crosshair
    /// </summary>
    private readonly Pen orangeRedPen;
    /// <summary>
    /// Pen for the validation results outline
    /// </summary>
    private readonly Pen orangeRedBigPen;

    /// <summary>
    /// Gets or sets the position validator used to check if the face is on an allowed position.
    /// </summary>
    public ISpritePositionValidator PositionValidator
    {
      get;
      set;
    }

    /// <summary>
    /// Default constructor
    /// </summary>
    public SpriteFaceControl() : this(SpritePointsGenerators.Face, new SizeRotationPointsAllowAllSelectionValidator(SpritePointsGenerators.Face), Resources.head_made_by_designers)
    {
    }

    /// <summary>
    /// Initializes a new instance of the ControlLibrary.Sprite.SpriteFaceControl
    /// </summary>
    /// <param name="facePointsGenerator">The face points generator.</param>
    /// <param name="sizeRotationPointsSelectionValidator">The selection validator.</param>
    /// <param name="svgText">The original sprite.</param>
    protected SpriteFaceControl(IFacePointsGenerator facePointsGenerator, ISpritePointsSelectionValidator sizeRotationPointsSelectionValidator, string svgText) : base(facePointsGenerator, sizeRotationPointsSelectionValidator, svgText)
    {
      // Pen widths are scaled to device units so the crosshair and outlines keep the same apparent
      // thickness at any DPI setting.
      orangeRedPen = new Pen(Color.OrangeRed, LogicalToDeviceUnits(1));
      orangeRedBigPen = new Pen(Color.OrangeRed, LogicalToDeviceUnits(5));
      // Base-class defaults are overridden here, after the base constructor has run, so this face
      // can only be moved, not rotated or resized.
      RotationEnabled = SizeEnabled = false;
    }

    /// <inheritdoc/>
    protected override void DrawValidationResults(FacePanel sender, PaintEventArgs e)
    {
      // Without a validator there is no mass center and no list of valid points, so nothing is
      // drawn.
      if (PositionValidator is null)
      {
        return; // @no PositionValidator => @no validation
      }
      var graphics = e.Graphics;
      var weighedPosition = GetWeighedPosition();
      // The crosshair is drawn only while position-changed events are enabled, so it is left out
      // of repaints raised during an interactive change.
      if (dontSendPositionChanged.EventsEnabled)
      {
        // Don't draw if called after interactive change
        var poi = PositionValidator.GetMassCenter(weighedPosition);
        // The mass center is in normalized units; scaling by the panel's WIDTH and HEIGHT gives
        // logical pixels. For example, 0.5 on a WIDTH of 400 gives 200.
        var point = new Point(
          (int)Math.Round((poi.X) * sender.WIDTH, MidpointRounding.AwayFromZero),
          (int)Math.Round((poi.Y) * sender.HEIGHT, MidpointRounding.AwayFromZero));
        var screenpoint = sender.LogicalToScreen(point);
        var screenpointzero = sender.LogicalToScreen(new Point(0, 0));
        // Both lines start at the screen position of logical (0,0) and run the length of the clip
        // rectangle, so they cross the painted area through the mass center.
        graphics.DrawLine(orangeRedPen, screenpoint.X, screenpointzero.Y, screenpoint.X, screenpointzero.Y + e.ClipRectangle.Height); // Vertical line
        graphics.DrawLine(orangeRedPen, screenpointzero.X, screenpoint.Y, screenpointzero.X + e.ClipRectangle.Width, screenpoint.Y); // Horizontal line
      }
      // The result is materialized once so the emptiness check and the join below do not enumerate
      // the validator's result twice.
      var validPointIds = PositionValidator.ValidatePosition(weighedPosition).ToList();
      if (!validPointIds.Any())
      {
        return; // No point in drawing if nothing is hidden
      }
      // Only ids that also appear in the generator's FacePoints are drawn; unknown ids drop out of
      // the join.
      foreach (var point in from id in validPointIds
               join p in facePointsGenerator.FacePoints on id equals p.id
               select p)
      {
        var scaledCenter = new Point((int)Math.Round(point.x * sender.WIDTH, MidpointRounding.AwayFromZero),
          (int)Math.Round(point.y * sender.HEIGHT, MidpointRounding.AwayFromZero));
        var center = sender.LogicalToScreen(scaledCenter);
        // Half the button size offsets the square so it is centered on the point. With integer
        // division an odd size leaves the square one pixel right and down of true center.
        int logicalButtonSizeHalf = sender.PointButtonSize / 2;
        Rectangle rect = new Rectangle(center.X - logicalButtonSizeHalf, center.Y - logicalButtonSizeHalf,
          sender.PointButtonSize,
          sender.PointButtonSize);
        graphics.DrawRectangle(orangeRedBigPen, rect);
      }
    }

    /// <inheritdoc/>
    protected override void Dispose(bool disposing)
    {
      // The pens are owned by this control and are released only on an explicit dispose, never
      // from the finalizer path.
      if (disposing)
      {
        orangeRedBigPen?.Dispose();
        orangeRedPen?.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
