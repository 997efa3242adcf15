namespace SystemDialogs;

/// <summary>
/// The answer the user gave; the values are those of WinForms' DialogResult.
/// </summary>
public enum UserResponse
{
    None = 0,
    OK = 1,
    Cancel = 2,
    Abort = 3,
    Retry = 4,
    Ignore = 5,
    Yes = 6,
    No = 7,
    TryAgain = 10,
    Continue = 11,
}

/// <summary>
/// The set of buttons offered; the values are those of WinForms' MessageBoxButtons.
/// </summary>
public enum UserResponseOption
{
    OK = 0,
    Ok = OK,
    Default = OK,
    OKCancel = 1,
    AbortRetryIgnore = 2,
    YesNoCancel = 3,
    YesNo = 4,
    RetryCancel = 5,
    CancelTryContinue = 6,
}

/// <summary>
/// The icon shown; the values are those of WinForms' MessageBoxIcon.
/// </summary>
public enum MessageType
{
    None = 0,
    NoStyle = None,
    Default = None,
    Error = 16,
    Question = 32,
    Warning = 48,
    Information = 64,
}

/// <summary>
/// The button focused first; the values are those of WinForms' MessageBoxDefaultButton.
/// </summary>
public enum MessageDefaultButton
{
    Button1 = 0,
    Default = Button1,
    Defualt = Button1,
    Button2 = 256,
    Button3 = 512,
}
