/*
 * Sets a LinkLabel's text from a format string holding "{0}" and makes the inserted link text the
 * clickable LinkArea.
 */
using System;
using System.Windows.Forms;
using System.Linq;


namespace PhotoTestTool2.CustomUI;

public static class LinkLabelExtentions
{
	public static void AddTextWithLinkArea(this LinkLabel label, string formatString, string linkText)
	{
		const string replacementString = "{0}";

		int replacementStringIndex = formatString.IndexOf(replacementString);
		int textBeforeLinkLinesCount = 0;
		int linkLinesCount = 0;

		if (replacementStringIndex != -1)
		{
			textBeforeLinkLinesCount = formatString.Split(replacementString, StringSplitOptions.None)[0].Count(i => i == '\r');
			linkLinesCount = linkText.Count(i => i == '\r');
		}
		
		label.Text = string.Format(formatString, linkText);
		// Start and length each drop by one per '\r' before and inside the link. For example,
		// "Hi\r\n{0}" with "go" gives index 4, start 3 and length 2. Without "{0}" the start is
		// −1.
		label.LinkArea = new (replacementStringIndex - textBeforeLinkLinesCount, linkText.Length - linkLinesCount);
	}
}
