namespace SystemDialogs;

public interface IMessageBoxProvider
{
    UserResponse Show(string text, string? caption = null, UserResponseOption buttons = UserResponseOption.OK,
        MessageType icon = MessageType.None, MessageDefaultButton defaultButton = MessageDefaultButton.Button1,
        string? helpFilePath = null);
}
