namespace SpriteLib;

/// <summary>
<<<<<<< HEAD
/// Detected point ids as templates store them: face points from 0 (eye centres 92 and 93),
/// skeleton points from 1000 (1000 + the detector's keypoint index), animal face points from 2000.
/// </summary>
public enum FacePoint
{
    ChinBottom = 0,
    JawLeft,
    JawRight,
    TempleLeft,
    TempleRight,
    LeftBrow,
    RightBrow,
    LeftEyeOuter,
    LeftEyeInner,
    RightEyeInner,
    RightEyeOuter,
    NoseBridge,
    NoseTip,
    MouthLeft,
    MouthRight,
    UpperLip,
    LowerLip,
    ForeheadTop,
    NeckLeft,
    NeckRight,
    LeftEyeCenter = 92,
    RightEyeCenter = 93,

=======
/// Detector point ids as the methods' parameters write them: face points 0..99, refined (tattoo)
/// face points from 3000, skeleton points from 1000.
/// </summary>
public enum FacePoint
{
>>>>>>> main
    SkeletonNose = 1000,
    SkeletonNeck,
    SkeletonRightShoulder,
    SkeletonRightElbow,
    SkeletonRightWrist,
    SkeletonLeftShoulder,
    SkeletonLeftElbow,
    SkeletonLeftWrist,
    SkeletonRightHip,
    SkeletonRightKnee,
    SkeletonRightAnkle,
    SkeletonLeftHip,
    SkeletonLeftKnee,
    SkeletonLeftAnkle,
    SkeletonRightEye,
    SkeletonLeftEye,
    SkeletonRightEar,
    SkeletonLeftEar,
<<<<<<< HEAD

    AnimalLeftEar = 2000,
    AnimalRightEar,
    AnimalLeftEye,
    AnimalRightEye,
    AnimalNose,
    AnimalMouth
=======
>>>>>>> main
}
