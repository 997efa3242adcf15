// Stand-in for System.Drawing's stock icons (.NET 8+), which Mono lacks (see README, 'Stand-ins').
namespace System.Drawing;

/// <summary>The shell stock icon ids that the program asks for, with their Windows numbers.</summary>
public enum StockIconId
{
    Help = 23,
    Warning = 78,
    Info = 79,
    Error = 80,
}

public enum StockIconOptions
{
    Default = 0,
}

public static class StockIconExtensions
{
    extension(SystemIcons)
    {
        /// <summary>A new icon drawn from Mono's system icon for the id; the caller disposes it.</summary>
        public static Icon GetStockIcon(StockIconId stockIcon, StockIconOptions options = StockIconOptions.Default)
        {
            Icon source = stockIcon switch
            {
                StockIconId.Help => SystemIcons.Question,
                StockIconId.Warning => SystemIcons.Warning,
                StockIconId.Info => SystemIcons.Information,
                StockIconId.Error => SystemIcons.Error,
                _ => SystemIcons.Application,
            };
            return new Icon(source, SystemInformation.IconSize);
        }
    }
}
