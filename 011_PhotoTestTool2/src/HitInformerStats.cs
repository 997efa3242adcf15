using System.Globalization;
using System.Net.Http;

namespace PhotoTestTool2;

/// <summary>Counts usage events on the hit counter named by the HitCounterUrl setting.</summary>
public static class HitInformerStats
{
    private static readonly HttpClient client = new() { Timeout = TimeSpan.FromSeconds(10) };

    /// <summary>Sends one hit of counter <paramref name="counterId"/>, with an optional value.</summary>
    public static async Task SendHit(int counterId, int value = 1)
    {
        string url = string.Format(CultureInfo.InvariantCulture, Properties.Settings.Default.HitCounterUrl, counterId, value);
        using var response = await client.GetAsync(url).ConfigureAwait(false);
        response.EnsureSuccessStatusCode();
    }
}
