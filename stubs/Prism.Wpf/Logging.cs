// Stand-in for Prism's Prism.Logging (ILoggerFacade, Category, Priority, a text logger).
using System;
using System.IO;

namespace Prism.Logging
{
    public enum Category
    {
        Debug,
        Exception,
        Info,
        Warn
    }

    public enum Priority
    {
        None,
        High,
        Medium,
        Low
    }

    public interface ILoggerFacade
    {
        void Log(string message, Category category, Priority priority);
    }

    public class TextLogger : ILoggerFacade
    {
        private readonly TextWriter writer;

        public TextLogger() : this(Console.Out)
        {
        }

        public TextLogger(TextWriter writer)
        {
            this.writer = writer;
        }

        public void Log(string message, Category category, Priority priority)
        {
            // Prism's TextLogger writes the category, message, priority and a timestamp in a
            // different order and layout.
            writer.WriteLine($"{DateTime.Now}: {category.ToString().ToUpperInvariant()}. {message} (Priority: {priority})");
        }
    }
}
