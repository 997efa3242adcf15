/*
 * Passes the animal-face points, a SizeRotationPointsAllowAllSelectionValidator built from them,
 * and the cat resource to SpriteControlBase.
 */
using SpriteLib;

namespace ControlLibrary.Sprite {
	public class SpriteAnimalFaceControl : SpriteControlBase {
		public SpriteAnimalFaceControl() : base(SpritePointsGenerators.AnimalsFace, new SizeRotationPointsAllowAllSelectionValidator(SpritePointsGenerators.AnimalsFace), Properties.Resources.cat) {
		}
	}
}
