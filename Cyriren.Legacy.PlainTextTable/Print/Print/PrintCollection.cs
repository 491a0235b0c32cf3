/*
 * Parses the marked-up text once, in the constructor, into an ordered list of PrintItems. A
 * mutable style item tracks the open tags, and text pieces gather in a line buffer until a line
 * break ends the line. Barcodes and logos flush the buffer and go straight into the list. Padding
 * for centred or right-aligned lines is added as each line ends, using the character counts in
 * Options.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyriren.Legacy.PlainTextTable.Enums;
using Cyriren.Legacy.PlainTextTable.Print.Enums;

namespace Cyriren.Legacy.PlainTextTable.Print.Print
{
    // Markup of the texts printed through a PrintCollection (ticket layouts, add-ons, report templates):
    //   plain text, printed line by line as written;
    //   <b>...</b> bold, <i>...</i> italic, <u>...</u> underline;
    //   <small>...</small> small font, <large>...</large> large font (medium without a tag);
    //   <center>...</center>, <right>...</right> align the lines they hold (left without a tag), with spaces
    //     counted from the characters per line of each font (PrintOptions);
    //   <barcode>code</barcode> the code as a barcode of the collection's BarCodeType (nothing when empty);
    //   <logo align="left|center|right" /> the logo given to the collection.
    // Tags may span lines; a line that holds tags and no text prints no line of its own. Anything else between
    // < and > is printed as it is.
    public class PrintCollection : IEnumerable<PrintItem>
    {
        /// <summary>
        /// The alternatives are a self-closing logo, a barcode whose code holds no "&lt;", an
        /// opening or closing style tag, or a line break. Names match in any case and are
        /// lowercased before use.
        /// </summary>
        private static readonly Regex Tag = new Regex(
            @"<logo(?:\s+align=""(?<align>[^""]*)"")?\s*/>|<barcode>(?<code>[^<]*)</barcode>|<(?<close>/?)(?<name>b|i|u|small|large|center|right)>|\r?\n",
            RegexOptions.IgnoreCase);

        private readonly List<PrintItem> _items = new List<PrintItem>();
        private readonly List<PrintItem> _line = new List<PrintItem>();
        /// <summary>
        /// Set by any tag on the current line, so EndLine can drop a line made only of tags and
        /// spaces.
        /// </summary>
        private bool _lineHasTag;

        public PrintCollection(PrintOptions options, string text, BarCodeType barCodeType, byte[] logo = null)
        {
            Options = options;
            text = text ?? string.Empty;
            // Holds the formatting currently in effect. It is copied into each text piece and is
            // never added to the list itself.
            var style = new PrintItem { FontType = FontType.Text, FontSize = FontSize.Normal };
            var position = 0;

            foreach (Match match in Tag.Matches(text))
            {
                AddText(text.Substring(position, match.Index - position), style);
                position = match.Index + match.Length;

                if (match.Value.EndsWith("\n"))
                {
                    EndLine(style);
                    continue;
                }

                _lineHasTag = true;
                if (match.Groups["code"].Success)
                {
                    var code = match.Groups["code"].Value.Trim();
                    // An empty barcode adds nothing, but it still marks the line as tagged, so
                    // that line is dropped if it is otherwise blank.
                    if (code.Length > 0)
                        AddBlock(new PrintItem { FontType = FontType.BarCode, Content = code, BarCodeType = barCodeType, Alignment = style.Alignment });
                }
                else if (match.Groups["name"].Success)
                {
                    // A closing tag sets the default back instead of restoring an outer tag, so
                    // "<small><large>a</large>b" prints b in the medium font.
                    SetStyle(style, match.Groups["name"].Value.ToLowerInvariant(), match.Groups["close"].Value.Length == 0);
                }
                else
                {
                    // The item is created even when no logo was given; its Image is then null.
                    AddBlock(new PrintItem { FontType = FontType.Image, Image = logo, Alignment = Align(match.Groups["align"].Value) });
                }
            }

            AddText(text.Substring(position), style);
            // Text after the last line break also ends a line, and gets its own break.
            if (_line.Count > 0)
                EndLine(style);
        }

        public PrintOptions Options { get; }

        public IEnumerator<PrintItem> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private static void SetStyle(PrintItem style, string name, bool open)
        {
            switch (name)
            {
                case "b": style.Bold = open; break;
                case "i": style.Italic = open; break;
                case "u": style.Underline = open; break;
                case "small": style.FontSize = open ? FontSize.Micro : FontSize.Normal; break;
                case "large": style.FontSize = open ? FontSize.Large : FontSize.Normal; break;
                case "center": style.Alignment = open ? HorizontalAlign.Center : HorizontalAlign.Left; break;
                case "right": style.Alignment = open ? HorizontalAlign.Right : HorizontalAlign.Left; break;
            }
        }

        private static HorizontalAlign Align(string align)
        {
            switch (align.ToLowerInvariant())
            {
                case "center": return HorizontalAlign.Center;
                case "right": return HorizontalAlign.Right;
                default: return HorizontalAlign.Left;
            }
        }

        private void AddText(string text, PrintItem style)
        {
            if (text.Length == 0)
                return;

            _line.Add(new PrintItem
            {
                FontType = FontType.Text, FontSize = style.FontSize, Content = text, Bold = style.Bold,
                Italic = style.Italic, Underline = style.Underline, Alignment = style.Alignment
            });
        }

        private void AddBlock(PrintItem item)
        {
            _items.AddRange(_line);
            _line.Clear();
            _items.Add(item);
        }

        private void EndLine(PrintItem style)
        {
            // Keeps a line that had no tags, even a blank one, or a line with visible text. For
            // example, "<center>\n" prints nothing, while an empty line in the text prints a blank
            // line.
            if (!_lineHasTag || _line.Any(i => i.Content.Trim().Length > 0))
            {
                if (_line.Count == 0)
                {
                    AddText("\n", style);
                }
                else
                {
                    var first = _line[0];
                    // Only the first piece's alignment and font decide the padding for the whole
                    // line.
                    if (first.Alignment != HorizontalAlign.Left)
                    {
                        var characters = Options.Characters(first.FontSize);
                        // Each piece's length is converted to characters of the first piece's
                        // font. With 48 medium and 24 large characters per line, a medium "TOTAL"
                        // and a large "10" use 5 + 2*48/24 = 9, so centring adds (48 - 9) / 2 = 19
                        // spaces, using integer division.
                        var used = _line.Sum(i => (double)i.Content.Length * characters / Options.Characters(i.FontSize));
                        var spaces = (int)(characters - used) / (first.Alignment == HorizontalAlign.Center ? 2 : 1);
                        if (spaces > 0)
                            first.Content = new string(' ', spaces) + first.Content;
                    }

                    // The break goes on the last piece, so the printer ends the line after all of
                    // its pieces.
                    _line[_line.Count - 1].Content += "\n";
                }

                _items.AddRange(_line);
            }

            _line.Clear();
            _lineHasTag = false;
        }
    }
}
