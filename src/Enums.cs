/// <summary>
/// The four lanes a ball can fall in, left to right.
/// </summary>
public enum BallPosition
{
    Left,
    Middle_Left,
    Middle_Right,
    Right
}

/// <summary>
/// Which of the three character prefabs a ball takes.
/// </summary>
public enum BallNumber
{
    FirstBall,
    SecondBall,
    ThirdBall
}

/// <summary>
/// The pillar a slice stands in.
/// </summary>
public enum SlicePosition
{
    Left,
    Middle,
    Right
}

/// <summary>
/// Member names are Android's permission names, since AndroidNativeActivity builds
/// "android.permission." + the name.
/// </summary>
public enum AndroidPermission
{
    WRITE_EXTERNAL_STORAGE,
    READ_EXTERNAL_STORAGE
}
