// Stand-in for the .NET 5+ WinForms and System.Drawing members that Mono lacks (see README, 'Stand-ins'):
// the newer enum values keep their Windows numbers.
namespace System.Windows.Forms;

public static class NewerEnumMembers
{
    extension(MessageBoxButtons)
    {
        public static MessageBoxButtons CancelTryContinue => (MessageBoxButtons)6;
    }

    extension(DialogResult)
    {
        public static DialogResult TryAgain => (DialogResult)10;
        public static DialogResult Continue => (DialogResult)11;
    }
}
