/*
 * Renders a template against data in a single call, using the formatting interpolation renderer
 * and a shared culture. Shared render settings turn HTML encoding off by default.
 */
using System.Globalization;
using Stubble.Core.Builders;
using Stubble.Core.Settings;
using Cyriren.Legacy.Stubble.Format;

namespace Cyriren.Legacy.Stubble.Helpers
{
    public static class StubbleHelper
    {
        /// <summary>
        /// Runs before the first use of the class; both properties stay settable, so callers can
        /// change the culture used for formatting or the render settings.
        /// </summary>
        static StubbleHelper()
        {
            CultureInfo = new CultureInfo("pt-br");
            RenderSettings = RenderSettings.GetDefaultRenderSettings();
            RenderSettings.SkipHtmlEncoding = true;
        }

        public static CultureInfo CultureInfo { get; set; }
        public static RenderSettings RenderSettings { get; set; }
        public static string Parse(string template, object data)
        {
            // A new renderer is built on every call.
            var renderer = new StubbleBuilder()
                .Configure(settings =>
                {
                    settings.SetFormattedInterpolationTokenRenderer();
                })
                .Build();
            return renderer.Render(template, data, RenderSettings);
        }
    }
}
