using System.Configuration;

namespace PhotoTestTool2.Properties;

/// <summary>The program's settings that its code reads.</summary>
public sealed class Settings : ApplicationSettingsBase
{
    public static Settings Default { get; } = (Settings)Synchronized(new Settings());

    /// <summary>Mono's settings file keeps a setting that is not changed as empty: each is marked changed before saving.</summary>
    public override void Save()
    {
        foreach (SettingsPropertyValue value in PropertyValues)
            value.PropertyValue = value.PropertyValue;
        base.Save();
    }

    /// <summary>The renderer program, relative to the program's folder.</summary>
    [UserScopedSetting, DefaultSettingValue("Worker.exe")]
    public string WorkerPath
    {
        get => (string)this[nameof(WorkerPath)];
        set => this[nameof(WorkerPath)] = value;
    }

    /// <summary>The processing server used for test runs, reached through ptBroker.</summary>
    [UserScopedSetting, DefaultSettingValue("http://127.0.0.1:8765")]
    public string TestProcessingHost
    {
        get => (string)this[nameof(TestProcessingHost)];
        set => this[nameof(TestProcessingHost)] = value;
    }

    /// <summary>The broker program that relays requests to the processing server.</summary>
    [UserScopedSetting, DefaultSettingValue("ptBroker.exe")]
    public string BrokerPath
    {
        get => (string)this[nameof(BrokerPath)];
        set => this[nameof(BrokerPath)] = value;
    }

    [UserScopedSetting, DefaultSettingValue("4")]
    public int RemoteMaxDegreeOfParallelism
    {
        get => (int)this[nameof(RemoteMaxDegreeOfParallelism)];
        set => this[nameof(RemoteMaxDegreeOfParallelism)] = value;
    }

    /// <summary>Hit counter address; {0} is the counter id, {1} the value.</summary>
    [UserScopedSetting, DefaultSettingValue("http://127.0.0.1:8765/hit?id={0}&value={1}")]
    public string HitCounterUrl
    {
        get => (string)this[nameof(HitCounterUrl)];
        set => this[nameof(HitCounterUrl)] = value;
    }

    /// <summary>Set until the first run of a new version has carried the previous version's settings over.</summary>
    [UserScopedSetting, DefaultSettingValue("True")]
    public bool UpgradeRequired
    {
        get => (bool)this[nameof(UpgradeRequired)];
        set => this[nameof(UpgradeRequired)] = value;
    }

    /// <summary>The UI language (a <see cref="UILanguage"/>); -1 until chosen: the system's language is used.</summary>
    [UserScopedSetting, DefaultSettingValue("-1")]
    public int Language
    {
        get => (int)this[nameof(Language)];
        set => this[nameof(Language)] = value;
    }

    /// <summary>The anonymous client id sent with telemetry; generated on first use.</summary>
    [UserScopedSetting, DefaultSettingValue("")]
    public string GoogleAnalyticsClientId
    {
        get => (string)this[nameof(GoogleAnalyticsClientId)];
        set => this[nameof(GoogleAnalyticsClientId)] = value;
    }

    [UserScopedSetting, DefaultSettingValue("False")]
    public bool FixZoomModeEnabled
    {
        get => (bool)this[nameof(FixZoomModeEnabled)];
        set => this[nameof(FixZoomModeEnabled)] = value;
    }

    [UserScopedSetting, DefaultSettingValue("False")]
    public bool MethodsEditorAllMethodsPreview
    {
        get => (bool)this[nameof(MethodsEditorAllMethodsPreview)];
        set => this[nameof(MethodsEditorAllMethodsPreview)] = value;
    }

    [UserScopedSetting, DefaultSettingValue("False")]
    public bool UseLocalProcessingByDefault
    {
        get => (bool)this[nameof(UseLocalProcessingByDefault)];
        set => this[nameof(UseLocalProcessingByDefault)] = value;
    }

    [UserScopedSetting, DefaultSettingValue("False")]
    public bool DoNotShowGreetingsForm
    {
        get => (bool)this[nameof(DoNotShowGreetingsForm)];
        set => this[nameof(DoNotShowGreetingsForm)] = value;
    }

    [UserScopedSetting, DefaultSettingValue("True")]
    public bool ZoomOptimizationEnabled
    {
        get => (bool)this[nameof(ZoomOptimizationEnabled)];
        set => this[nameof(ZoomOptimizationEnabled)] = value;
    }

    [UserScopedSetting, DefaultSettingValue("False")]
    public bool JsxHostProgressIndicator
    {
        get => (bool)this[nameof(JsxHostProgressIndicator)];
        set => this[nameof(JsxHostProgressIndicator)] = value;
    }

    /// <summary>Folder of the favourite test photos; empty: the program's own test photos.</summary>
    [UserScopedSetting, DefaultSettingValue("")]
    public string FavoritesPath
    {
        get => (string)this[nameof(FavoritesPath)];
        set => this[nameof(FavoritesPath)] = value;
    }

    /// <summary>Local renders are limited to MaxWorkers instead of the processor count.</summary>
    [UserScopedSetting, DefaultSettingValue("False")]
    public bool ManualWorkersLimit
    {
        get => (bool)this[nameof(ManualWorkersLimit)];
        set => this[nameof(ManualWorkersLimit)] = value;
    }

    [UserScopedSetting, DefaultSettingValue("4")]
    public int MaxWorkers
    {
        get => (int)this[nameof(MaxWorkers)];
        set => this[nameof(MaxWorkers)] = value;
    }

    [UserScopedSetting, DefaultSettingValue("120000")]
    public int TemplateUploadTimeoutMs
    {
        get => (int)this[nameof(TemplateUploadTimeoutMs)];
        set => this[nameof(TemplateUploadTimeoutMs)] = value;
    }

    [UserScopedSetting, DefaultSettingValue("60000")]
    public int TestPhotoUploadTimeoutMs
    {
        get => (int)this[nameof(TestPhotoUploadTimeoutMs)];
        set => this[nameof(TestPhotoUploadTimeoutMs)] = value;
    }

    [UserScopedSetting, DefaultSettingValue("300000")]
    public int ProcessingTimeoutMs
    {
        get => (int)this[nameof(ProcessingTimeoutMs)];
        set => this[nameof(ProcessingTimeoutMs)] = value;
    }

    [UserScopedSetting, DefaultSettingValue("False")]
    public bool DoNotShowDetectionEditorWarning
    {
        get => (bool)this[nameof(DoNotShowDetectionEditorWarning)];
        set => this[nameof(DoNotShowDetectionEditorWarning)] = value;
    }

    /// <summary>Where the update check asks for the latest version (first line: version, second: download address).</summary>
    [UserScopedSetting, DefaultSettingValue("http://127.0.0.1:8765/ptt2/latest.txt")]
    public string UpdateCheckUrl
    {
        get => (string)this[nameof(UpdateCheckUrl)];
        set => this[nameof(UpdateCheckUrl)] = value;
    }
}
