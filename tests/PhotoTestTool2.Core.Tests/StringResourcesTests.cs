using System.Globalization;
using System.Threading;
using PhotoTestTool2.Properties;

namespace PhotoTestTool2.Core.Tests;

public class StringResourcesTests
{
    // The neutral resources are Russian (the designer texts); English comes from the en satellite.
    [Theory]
    [InlineData("ru-RU", "Файл")]
    [InlineData("en-US", "File")]
    public void TheUICultureChoosesTheLanguage(string culture, string expected)
    {
        var saved = Thread.CurrentThread.CurrentUICulture;
        try
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            Assert.Equal(expected, StringResources.MainFormMenuItemFile);
        }
        finally
        {
            Thread.CurrentThread.CurrentUICulture = saved;
        }
    }
}
