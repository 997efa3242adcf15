namespace TemplateDebugger.Core.Model.Utils;

/// <summary>
/// Валидатор имён файлов: проверяет, что имя файла содержит только ASCII-символы.
/// </summary>
internal static class FileNameAsciiValidator
{
    /// <summary>
    /// Возвращает предупреждение о символах не в ASCII или null, если имя файла содержит только ASCII-символы.
    /// </summary>
    /// <param name="fileName">Имя файла</param>
    /// <returns>Строка с предупреждением или null</returns>
    public static string? GetNonAsciiWarning(string fileName)
    {
        // Null or empty names produce no warning.
        if (string.IsNullOrEmpty(fileName))
            return null;

        // Находим все не-ASCII символы в имени файла
        var nonAsciiChars = fileName
            .Select((c, i) => new { Char = c, Position = i })
            .Where(x => x.Char > 127)
            .Select(x => $"'{x.Char}' (U+{(int)x.Char:X4}) в позиции {x.Position}")
            .ToArray();

        if (nonAsciiChars.Length == 0)
            return null;

        string charsList = string.Join(", ", nonAsciiChars);
        return $"⚠ Предупреждение: имя файла \"{fileName}\" содержит не-ASCII символы: {charsList}. " +
               "Шаблон может быть обработан воркером некорректно.";
    }
}
