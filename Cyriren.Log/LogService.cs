/*
 * Routes error and information messages through one static Serilog logger that writes
 * Debug-and-above events to daily rolling files in a relative logs folder.
 */
using Serilog;
using System;
using Serilog.Core;
using Serilog.Events;
using Serilog.Sinks.File;

namespace Cyriren.Log
{
    public static class LogService
    {
        /// <summary>
        /// The logger-wide Debug minimum applies first, so the sink's Verbose setting admits
        /// nothing below Debug. Each file caps at 1 GiB, 31 files are retained, and shared lets
        /// several processes append.
        /// </summary>
        static readonly Logger Logger = new LoggerConfiguration()
            .MinimumLevel
            .Debug()
            .WriteTo.File(
                @"logs\cyriren-log-.txt",
                restrictedToMinimumLevel: LogEventLevel.Verbose,
                shared: true,
                fileSizeLimitBytes: 1073741824,
                rollingInterval: RollingInterval.Day,
                retainedFileCountLimit: 31,
                outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}"
            )
           .CreateLogger();

        public static void Error(Exception exception, params object[] propertyValues)
        {
            // The exception's Message serves as the message template, so any braces in it bind to
            // propertyValues.
            Logger.Error(exception, exception.Message, propertyValues);
        }

        public static void Error(string message, params object[] propertyValues)
        {
            Logger.Error(message, propertyValues);
        }

        public static void Information(string message, params object[] propertyValues)
        {
            Logger.Information(message, propertyValues);
        }
    }
}
