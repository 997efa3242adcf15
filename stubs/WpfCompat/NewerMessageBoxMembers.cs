// Stand-in for the .NET 9 WPF MessageBoxButton and MessageBoxResult members that .NET Framework lacks;
// the values keep their Windows numbers (MB_* button sets, ID* results).
namespace System.Windows;

public static class NewerMessageBoxMembers
{
    extension(MessageBoxButton)
    {
        public static MessageBoxButton AbortRetryIgnore => (MessageBoxButton)2;
        public static MessageBoxButton RetryCancel => (MessageBoxButton)5;
        public static MessageBoxButton CancelTryContinue => (MessageBoxButton)6;
    }

    extension(MessageBoxResult)
    {
        public static MessageBoxResult Abort => (MessageBoxResult)3;
        public static MessageBoxResult Retry => (MessageBoxResult)4;
        public static MessageBoxResult Ignore => (MessageBoxResult)5;
        public static MessageBoxResult TryAgain => (MessageBoxResult)10;
        public static MessageBoxResult Continue => (MessageBoxResult)11;
    }
}
