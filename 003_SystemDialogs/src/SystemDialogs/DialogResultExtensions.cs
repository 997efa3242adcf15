namespace SystemDialogs;

/// <summary>
/// UserResponse shares DialogResult's values, so each maps to the member of the same value.
/// </summary>
public static class DialogResultExtensions
{
    public static UserResponse ToUserResponse(this DialogResult result) => (UserResponse)(int)result;

    public static DialogResult ToDialogResult(this UserResponse response) => (DialogResult)(int)response;
}
