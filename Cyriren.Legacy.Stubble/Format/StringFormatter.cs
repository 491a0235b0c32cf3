/*
 * An extension method on the settings builder swaps the stock interpolation renderer for the
 * formatting one, then returns the same builder so that calls can be chained.
 */
using Stubble.Core.Settings;
using Stubble.Core.Renderers.StringRenderer.TokenRenderers;

namespace Cyriren.Legacy.Stubble.Format
{
    public static class StringFormatter
    {
        public static RendererSettingsBuilder SetFormattedInterpolationTokenRenderer(this RendererSettingsBuilder builder)
        {
            builder.TokenRenderers
                .Replace<InterpolationTokenRenderer>(
                    new FormattedInterpolationTokenRenderer());
            return builder;
        }
    }
}
