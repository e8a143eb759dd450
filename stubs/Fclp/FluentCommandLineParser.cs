// Stand-in for FluentCommandLineParser (Fclp, not served here): the members the server's command
// line calls. Options are written "-name value", "--name value", "/name value" or "-name=value".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;

namespace Fclp
{
    /// <summary>
    /// Parse walks the arguments once. Each argument must start with '-' or '/', and its value
    /// follows '=' or ':' or is the next argument when that one does not look like an option. The
    /// name is then tried against the help names, then the options, and otherwise kept as an
    /// additional option. A matched option writes its value, converted with Convert.ChangeType,
    /// into the property that Setup's lambda named, and a bool option given no value becomes true.
    /// Errors do not stop the loop, and options never matched come back as UnMatchedOptions.
    /// </summary>
    public interface ICommandLineOption
    {
        string ShortName { get; }
        string LongName { get; }
        string Description { get; }
    }

    public interface ICommandLineParserResult
    {
        bool HasErrors { get; }
        string ErrorText { get; }
        IEnumerable<KeyValuePair<string, string>> AdditionalOptionsFound { get; }
        IEnumerable<ICommandLineOption> UnMatchedOptions { get; }
    }

    public class CommandLineOption<T> : ICommandLineOption
    {
        internal PropertyInfo Property;

        public string ShortName { get; private set; }
        public string LongName { get; private set; }
        public string Description { get; private set; }

        /// <summary>A name of one character is the short name, a longer one the long name.</summary>
        public CommandLineOption<T> As(string name)
        {
            if (name.Length == 1)
                ShortName = name;
            else
                LongName = name;
            return this;
        }

        public CommandLineOption<T> WithDescription(string description)
        {
            Description = description;
            return this;
        }

        internal bool Matches(string name) => name == ShortName || name == LongName;
    }

    public class HelpCommandLineOption
    {
        internal string[] Names;
        private Action<string> _callback;

        public HelpCommandLineOption Callback(Action<string> callback)
        {
            _callback = callback;
            return this;
        }

        public void ShowHelp(IEnumerable<ICommandLineOption> options)
        {
            var text = new StringBuilder();
            foreach (var option in options)
                text.AppendLine("\t" + string.Join(":", new[] { option.ShortName, option.LongName }.Where(n => n != null)) + "\t\t" + option.Description);
            _callback?.Invoke(text.ToString());
        }
    }

    public class FluentCommandLineParser<T> where T : new()
    {
        private readonly List<CommandLineOption<T>> _options = new List<CommandLineOption<T>>();

        public T Object { get; } = new T();

        public IEnumerable<ICommandLineOption> Options => _options;

        public HelpCommandLineOption HelpOption { get; private set; } = new HelpCommandLineOption { Names = new string[0] };

        public CommandLineOption<T> Setup<TProperty>(Expression<Func<T, TProperty>> property)
        {
            var option = new CommandLineOption<T> { Property = (PropertyInfo)((MemberExpression)property.Body).Member };
            _options.Add(option);
            return option;
        }

        public HelpCommandLineOption SetupHelp(params string[] names)
        {
            HelpOption = new HelpCommandLineOption { Names = names };
            return HelpOption;
        }

        public ICommandLineParserResult Parse(string[] args)
        {
            var result = new Result();
            var matched = new HashSet<ICommandLineOption>();
            for (int i = 0; i < args.Length; i++)
            {
                var name = args[i].TrimStart('-', '/');
                if (name.Length == args[i].Length)
                {
                    result.Errors.Add("Unexpected value '" + args[i] + "'.");
                    continue;
                }
                string value = null;
                var separator = name.IndexOfAny(new[] { '=', ':' });
                if (separator > 0)
                {
                    value = name.Substring(separator + 1);
                    name = name.Substring(0, separator);
                }
                else if (i + 1 < args.Length && !IsOptionName(args[i + 1]))
                    value = args[++i];

                if (HelpOption.Names.Contains(name))
                {
                    HelpOption.ShowHelp(Options);
                    continue;
                }
                var option = _options.FirstOrDefault(o => o.Matches(name));
                if (option == null)
                {
                    result.Additional.Add(new KeyValuePair<string, string>(name, value));
                    continue;
                }
                if (value == null && option.Property.PropertyType != typeof(bool))
                {
                    result.Errors.Add("Option '" + name + "' needs a value.");
                    continue;
                }
                option.Property.SetValue(Object, value == null ? true : Convert.ChangeType(value, option.Property.PropertyType));
                matched.Add(option);
            }
            result.UnMatched = _options.Where(o => !matched.Contains(o)).ToList();
            return result;
        }

        private static bool IsOptionName(string arg) => arg.Length > 1 && (arg[0] == '-' || arg[0] == '/');

        private class Result : ICommandLineParserResult
        {
            public List<string> Errors = new List<string>();
            public List<KeyValuePair<string, string>> Additional = new List<KeyValuePair<string, string>>();
            public List<CommandLineOption<T>> UnMatched;

            public bool HasErrors => Errors.Count > 0;
            public string ErrorText => string.Join(Environment.NewLine, Errors);
            public IEnumerable<KeyValuePair<string, string>> AdditionalOptionsFound => Additional;
            public IEnumerable<ICommandLineOption> UnMatchedOptions => UnMatched;
        }
    }
}
