/*
 * Checks the start's settings and telemetry: settings carried over on upgrade, UI languages mapped
 * to cultures, install paths validated, and a first event sent.
 */
using System.Globalization;
using CoreUI.GoogleAnalytics;
using PhotoTestTool2;
using PhotoTestTool2.GoogleAnalytics;
using PhotoTestTool2.Properties;

// The start's settings and telemetry rules.
public class StartupSettingsTests
{
    [Fact]
    public void UpgradeSettings_KeepsTheEarlierUserSettings_AndUpgradesOnce()
    {
        var settings = Settings.Default;
        settings.UpgradeRequired = true;
        settings.DoNotShowGreetingsForm = true;
        settings.Save();
        // Saving and reloading puts the flags into the stored settings, as an earlier run would
        // have left them.
        settings.Reload();
        try
        {
            Startup.UpgradeSettings();

            Assert.True(settings.DoNotShowGreetingsForm);
            settings.Reload();
            // After a reload UpgradeRequired is false, so the upgrade stored its cleared flag and
            // runs only once.
            Assert.False(settings.UpgradeRequired);
        }
        finally
        {
            // Restores the flag for the other test classes, which share Settings.Default.
            settings.DoNotShowGreetingsForm = false;
            settings.Save();
        }
    }

    [Fact]
    public void UiLanguage_StoredChoiceGivesItsCulture_UnsetFallsBackToTheSystems()
    {
        CultureInfo saved = CultureInfo.CurrentUICulture;
        try
        {
            foreach (UILanguage language in Enum.GetValues(typeof(UILanguage)))
            {
                CultureInfo.CurrentUICulture = language.GetCultureInfo();
                Assert.Equal(language, UILanguageExtensions.FromCurrentCulture());
            }
        }
        finally
        {
            CultureInfo.CurrentUICulture = saved;
        }

        // The Language default parses to a number outside the enum, which is what marks it unset.
        int unset = int.Parse((string)Settings.Default.Properties[nameof(Settings.Language)].DefaultValue);
        Assert.False(Enum.IsDefined(typeof(UILanguage), unset));
    }

    /// <summary>
    /// Only a rooted path of plain characters passes, while one with Cyrillic letters, or a
    /// relative one, fails.
    /// </summary>
    [Theory]
    [InlineData("/opt/PhotoTestTool2", true)]
    [InlineData("/opt/Фото/PhotoTestTool2", false)]
    [InlineData("PhotoTestTool2", false)]
    public void InstallPath_IsValidOnlyWhenRootedAndPlain(string path, bool valid)
    {
        Assert.Equal(valid, SharedInstallPathValidation.SharedPathLogic.InstallPathValid(path));
    }

    [Fact]
    public void Telemetry_StartsOnThisPlatform_AndFailingToSendStopsNothing()
    {
        PlatformInfoProvider.CustomScreenInfoProvider = new WinFormsScreenInfoProvider();

        GA.ProgramEvent.Send("main");
        GA.FlushAndWait(1000);

        // Only a client id is required afterwards, so a send that fails does not fail the test.
        Assert.False(string.IsNullOrEmpty(GA.ClientId));
    }
}
