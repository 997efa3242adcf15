namespace SpriteLib;

/// <summary>
/// Detector point ids as the methods' parameters write them: face points 0..99, refined (tattoo)
/// face points from 3000, skeleton points from 1000.
/// </summary>
public enum FacePoint
{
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
}
