using System.Configuration;

namespace PhotoTestTool2.Properties;

/// <summary>The program's settings that its code reads.</summary>
public sealed class Settings : ApplicationSettingsBase
{
    public static Settings Default { get; } = (Settings)Synchronized(new Settings());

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
}
