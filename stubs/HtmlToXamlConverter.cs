// Stand-in for the outside HTML-to-XAML converter library, which no package serves.
// It turns the simple HTML that the program's texts use (b/strong, i/em, u, br, p, span/font with a
// colour) into a XAML Section holding one Paragraph; other tags are dropped and their text is kept.
using System.Collections.Generic;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;

namespace HtmlToXamlConvert
{
    public static class HtmlToXamlConverter
    {
        private static readonly Regex Token = new Regex(@"<(/?)([a-zA-Z0-9]+)([^>]*)>|[^<]+|<", RegexOptions.Compiled);
        private static readonly Regex Colour = new Regex(@"color\s*[:=]\s*[""']?\s*([#\w]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        public static string ConvertHtmlToXaml(string htmlString, bool asFlowDocument)
        {
            string root = asFlowDocument ? "FlowDocument" : "Section";
            StringBuilder xaml = new StringBuilder();
            xaml.Append("<").Append(root).Append(" xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"><Paragraph>");
            Stack<string> open = new Stack<string>();
            foreach (Match m in Token.Matches(htmlString ?? string.Empty))
            {
                if (!m.Groups[2].Success)
                {
                    xaml.Append(SecurityElement.Escape(WebUtility.HtmlDecode(m.Value)));
                    continue;
                }
                string tag = m.Groups[2].Value.ToLowerInvariant();
                if (tag == "br")
                {
                    xaml.Append("<LineBreak />");
                    continue;
                }
                string element = ElementFor(tag);
                if (element == null)
                {
                    continue;
                }
                if (m.Groups[1].Value == "/")
                {
                    if (open.Contains(element))
                    {
                        string closed;
                        do
                        {
                            closed = open.Pop();
                            xaml.Append("</").Append(closed).Append(">");
                        }
                        while (closed != element);
                    }
                    continue;
                }
                xaml.Append("<").Append(element);
                Match colour = Colour.Match(m.Groups[3].Value);
                if (element == "Span" && colour.Success)
                {
                    xaml.Append(" Foreground=\"").Append(SecurityElement.Escape(colour.Groups[1].Value)).Append("\"");
                }
                xaml.Append(">");
                open.Push(element);
            }
            while (open.Count > 0)
            {
                xaml.Append("</").Append(open.Pop()).Append(">");
            }
            xaml.Append("</Paragraph></").Append(root).Append(">");
            return xaml.ToString();
        }

        /// <summary>
        /// Only these tags give an element. "p" is not among them, so p tags are dropped in this
        /// stub and all text stays in the one Paragraph, whereas the library's converter makes a
        /// Paragraph for each p.
        /// </summary>
        private static string ElementFor(string tag)
        {
            switch (tag)
            {
                case "b":
                case "strong":
                    return "Bold";
                case "i":
                case "em":
                    return "Italic";
                case "u":
                    return "Underline";
                case "span":
                case "font":
                    return "Span";
                default:
                    return null;
            }
        }
    }
}
