namespace VideoView
{
  /// <summary>
  /// Determines the state of the updating the duration parameter of the video being played
  /// </summary>
  public enum VideoParsedStatus
  {
    /// <summary>
    /// Updating the duration has not started (default state)
    /// </summary>
    Undefined,
    /// <summary>
    /// Path to the video has been set for update
    /// </summary>
    Seted,
    /// <summary>
    /// Duration of the video has been successfully parsed
    /// </summary>
    Parsed,
    /// <summary>
    /// Failed to set or update the video
    /// </summary>
    Fail
  }
}
