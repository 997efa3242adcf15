/*
 * Holds one face point's info together with its colour and its selection, visibility and enabled
 * flags for a panel.
 */
using SpriteLib;
using GeometryPrimitives;
using System.Drawing;

namespace ControlLibrary.Sprite
{
    public class FacePanelPoint
    {
        public FacePointInfo Info { get; set; }

        /// <summary>
        /// Reads through Info, so it throws until Info is set.
        /// </summary>
        public FacePoint FacePoint => Info.id;
        public PointType type => Info.type;

        public Color Color { get; set; }
        public bool IsSelected { get; internal set; }
        public bool Visible { get; internal set; } = true;
        public bool Enabled { get; internal set; } = true;

        public static explicit operator Point2D(FacePanelPoint p) => (Point2D)p.Info;
    }
}
