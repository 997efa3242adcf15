/*
 * Builds a step description from an interpolated string while recording where each LinkInfo hole
 * lands. The compiler calls the constructor with the literal length and hole count, then appends
 * the parts in source order, so Start is the link text's offset in DescriptionString.
 */
using System.Runtime.CompilerServices;
using System.Text;

namespace TemplateDebugger.Core.Model.Utils;

[InterpolatedStringHandler]
public class StepDescriptionInterpolatedStringHandler
{
    public List<LinkInfo> Links { get; }
    private readonly StringBuilder builder;

    public string DescriptionString => builder.ToString();

    public StepDescriptionInterpolatedStringHandler(int literalLength, int formattedCount)
    {
        builder = new StringBuilder(literalLength);
        Links = new List<LinkInfo>(formattedCount);
    }

    public void AppendLiteral(string s)
    {
        builder.Append(s);
    }

    public void AppendFormatted<T>(T t)
    {
        if (t is LinkInfo linkInfo) {
            linkInfo.Start = builder.Length;  // Запоминаем, где начнётся ссылка
            builder.Append(linkInfo.Text);  // Добавим текст ссылки
            Links.Add(linkInfo);
        } else {
            // Non-link values append their ToString(); a null value appends nothing.
            builder.Append(t?.ToString());
        }
    }
}
