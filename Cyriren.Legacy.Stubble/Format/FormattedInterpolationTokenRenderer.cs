/*
 * Renders Mustache interpolation tags that may carry a .NET format string after the first colon,
 * such as {{Price:N2}}. The tag name is looked up in the context, and a lambda found there is
 * invoked. Lambda output containing "{{" is parsed and rendered as a nested template. Other values
 * are formatted with StubbleHelper.CultureInfo, HTML-encoded unless encoding is skipped, indented
 * and written. Write and WriteAsync repeat the same steps and differ only in how the nested
 * template is rendered.
 */
using Stubble.Core.Contexts;
using Stubble.Core.Renderers.StringRenderer;
using Stubble.Core.Renderers.StringRenderer.TokenRenderers;
using Stubble.Core.Tokens;
using System.Net;
using System;
using System.Threading.Tasks;

namespace Cyriren.Legacy.Stubble.Format
{
    public class FormattedInterpolationTokenRenderer : StringObjectRenderer<InterpolationToken>
    {
        protected override void Write(StringRender renderer, InterpolationToken obj, Context context)
        {
            var name = obj.Content.ToString();
            string format = null;
            int colonIndex = name.IndexOf(':');
            // Only the first colon splits, and only when it is past position 0: "Date:dd:MM" gives
            // name "Date" and format "dd:MM", while ":x" is looked up whole with no format.
            if (colonIndex > 0)
            {
                format = name.Substring(colonIndex + 1);
                name = name.Substring(0, colonIndex);
            }

            var val = context.Lookup(name);

            // A parameterless Func<object> is called directly, and any other matching delegate is
            // called with the current view as its argument.
            if (val is Func<object, object> || val is Func<object>)
            {
                object lambdaResult;
                if (val is Func<object>)
                {
                    lambdaResult = ((Func<object>)val)();
                }
                else
                {
                    // This cast is a little bit dirty, but we need to be able to pass any arbitrary
                    // object to the func, that has been passed in as a object type
                    lambdaResult = ((dynamic)val)(context.View);
                }
                var strResult = lambdaResult.ToString();
                // Nested template output is rendered with the same context and returns early, so
                // the format suffix, escaping and indentation are not applied to it.
                if (strResult.Contains("{{"))
                {
                    renderer.Render(context.RendererSettings.Parser.Parse(strResult), context);
                    return;
                }
                // The value is now a string, which ignores format specifiers, so a suffix like N2
                // does not change lambda results.
                val = strResult;
            }

            var formattedValue = ApplyFormat(val, format);

            // A null value is written without encoding, and the settings from StubbleHelper skip
            // encoding entirely.
            if (!context.RenderSettings.SkipHtmlEncoding && obj.EscapeResult && val != null)
            {
                formattedValue = WebUtility.HtmlEncode(formattedValue);
            }

            if (obj.Indent > 0)
            {
                renderer.Write(' ', obj.Indent);
            }

            renderer.Write(formattedValue);
        }

        /// <summary>
        /// With no format the value's own ToString is used and null stays null. Otherwise the
        /// format is wrapped as "{0:format}", so under pt-BR a value of 1234.5 with "N2" becomes
        /// "1.234,50".
        /// </summary>
        private string ApplyFormat(object value, string format)
        {
            if(format == null)
            {
                return value != null ? value.ToString() : null;
            }
            return string.Format(Helpers.StubbleHelper.CultureInfo, "{0:"+ format+"}", value);
        }

        protected override async Task WriteAsync(StringRender renderer, InterpolationToken obj, Context context)
        {
            var name = obj.Content.ToString();
            string format = null;
            int colonIndex = name.IndexOf(':');
            if (colonIndex > 0)
            {
                format = name.Substring(colonIndex + 1);
                name = name.Substring(0, colonIndex);
            }

            var val = context.Lookup(name);

            if (val is Func<object, object> || val is Func<object>)
            {
                object lambdaResult;
                if (val is Func<object>)
                {
                    lambdaResult = ((Func<object>)val)();
                }
                else
                {
                    // This cast is a little bit dirty, but we need to be able to pass any arbitrary
                    // object to the func, that has been passed in as a object type
                    lambdaResult = ((dynamic)val)(context.View);
                }
                var strResult = lambdaResult.ToString();
                if (strResult.Contains("{{"))
                {
                    await renderer.RenderAsync(context.RendererSettings.Parser.Parse(strResult), context);
                    return;
                }
                val = strResult;
            }

            var formattedValue = ApplyFormat(val, format);

            if (!context.RenderSettings.SkipHtmlEncoding && obj.EscapeResult && val != null)
            {
                formattedValue = WebUtility.HtmlEncode(formattedValue);
            }

            if (obj.Indent > 0)
            {
                renderer.Write(' ', obj.Indent);
            }

            renderer.Write(formattedValue);
        }
    }
}
