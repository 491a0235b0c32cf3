/*
 * The port name and the characters per line for each font size of one printer. PrintCollection
 * uses Characters to pad aligned lines, and PrintableWidth gives the dot width of a medium-font
 * line for images.
 */
using Cyriren.Legacy.PlainTextTable.Print.Enums;

namespace Cyriren.Legacy.PlainTextTable.Print.Print
{
    public class PrintOptions
    {
        // Dots of one medium-font character on a thermal printer (12 x 24 font): the image width is a medium line.
        private const int DotsPerCharacter = 12;

        public PrintOptions(string portName, int smallFontCharacters, int mediumFontCharacters, int largeFontCharacters)
        {
            PortName = portName;
            SmallFontCharacters = smallFontCharacters;
            MediumFontCharacters = mediumFontCharacters;
            LargeFontCharacters = largeFontCharacters;
        }

        public string PortName { get; }
        public int SmallFontCharacters { get; }
        public int MediumFontCharacters { get; }
        public int LargeFontCharacters { get; }
        /// <summary>
        /// With 48 medium characters per line, this is 48 * 12 = 576 dots.
        /// </summary>
        public int PrintableWidth => MediumFontCharacters * DotsPerCharacter;

        public int Characters(FontSize fontSize)
        {
            switch (fontSize)
            {
                case FontSize.Micro:
                    return SmallFontCharacters;
                case FontSize.Large:
                    return LargeFontCharacters;
                // Normal, and any other value, maps to the medium count.
                default:
                    return MediumFontCharacters;
            }
        }
    }
}
