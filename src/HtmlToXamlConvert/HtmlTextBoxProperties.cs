/*
 * Attached properties let XAML give a WPF TextBlock HTML text. When HtmlText changes, its handler
 * fills in the "[value]" token and converts the HTML to XAML with HtmlToXamlConverter. It then
 * parses the result as a Section and puts the inlines of that Section's first paragraph into the
 * TextBlock. Any failure along the way is swallowed and leaves the TextBlock's current inlines as
 * they were.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;

namespace HtmlToXamlConvert
{
    #region HtmlTextBlockProperty

    public static class HtmlTextBoxProperties
    {
        /// <summary>
        /// Shared by every TextBlock, this is the fallback replacement for "[value]" when a
        /// TextBlock's Tag yields no text.
        /// </summary>
        static private string m_HtmlColor = "";

        public static readonly DependencyProperty HtmlColorProperty =
            DependencyProperty.RegisterAttached("HtmlColor", typeof(String), typeof(HtmlTextBoxProperties),
            new UIPropertyMetadata("", OnHtmlColorChanged));

        /// <summary>
        /// Default is an empty string, so the change handler runs only once a different value is
        /// set.
        /// </summary>
        public static readonly DependencyProperty HtmlTextProperty =
            DependencyProperty.RegisterAttached("HtmlText", typeof(String), typeof(HtmlTextBoxProperties),
            new UIPropertyMetadata("", OnHtmlTextChanged));

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "/")]
        public static string GetHtmlText(System.Windows.Controls.TextBlock textBlock)
        {
            return textBlock.GetValue(HtmlTextProperty) as string;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "/")]
        public static void SetHtmlText(System.Windows.Controls.TextBlock textBlock, string html)
        {
            textBlock.SetValue(HtmlTextProperty, html);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "/")]
        public static string GetHtmlColor(System.Windows.Controls.TextBlock textBlock)
        {
            return textBlock.GetValue(HtmlColorProperty) as string;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "/")]
        public static void SetHtmlColor(System.Windows.Controls.TextBlock textBlock, string color)
        {
            textBlock.SetValue(HtmlColorProperty, color);
        }

        /// <summary>
        /// Returns early for targets that are not a TextBlock.
        /// </summary>
        private static void OnHtmlColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            System.Windows.Controls.TextBlock textBlock = d as System.Windows.Controls.TextBlock;
            if (textBlock == null)
            {
                return;
            }

            string color = e.NewValue as string;
        }

        private static void OnHtmlTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Swallows all other exceptions so that a bad HtmlText value never reaches the caller
            // or binding.
            try
            {
                System.Windows.Controls.TextBlock textBlock = d as System.Windows.Controls.TextBlock;
                if (textBlock == null)
                {
                    return;
                }

                // A null new value fails this test, so clearing the property keeps the old
                // inlines.
                if (e.NewValue is string)
                {
                    string html = e.NewValue as string;

                    // replace a given color signal with actual value!
                    string color = Convert.ToString(textBlock.Tag);
                    // A null Tag converts to an empty string and falls through to the shared
                    // fallback. For example, Tag "red" turns "[value]" into "RED".
                    if (!String.IsNullOrEmpty(color))
                    {
                        html = html.Replace("[value]", color.ToUpper());
                    }
                    else if (!String.IsNullOrEmpty(m_HtmlColor))
                    {
                        html = html.Replace("[value]", m_HtmlColor.ToUpper());
                    }

                    System.Windows.Documents.InlineCollection inlines;

                    try
                    {
                        // The casts below assume the parsed root is a Section whose first block is
                        // a Paragraph. A different shape throws, or a missing block gives a null,
                        // and both are caught so the TextBlock is left unchanged.
                        string xaml = HtmlToXamlConverter.ConvertHtmlToXaml(html, false);
                        System.Windows.Documents.Section section = (System.Windows.Documents.Section)System.Windows.Markup.XamlReader.Parse(xaml);
                        inlines = ((System.Windows.Documents.Paragraph)section.Blocks.FirstBlock).Inlines;
                    }
                    catch
                    {
                        // just don't convert it!
                        return;
                    }

                    // Copying into an array gives the loop a fixed list to walk while each inline
                    // is handed to the TextBlock.
                    Inline[] dest = new Inline[inlines.Count];
                    inlines.CopyTo(dest, 0);

                    // Clearing first means the new inlines replace the old content instead of
                    // being appended to it.
                    textBlock.Inlines.Clear();
                    foreach (Inline inline in dest)
                    {
                        textBlock.Inlines.Add(inline);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }

    #endregion
}
