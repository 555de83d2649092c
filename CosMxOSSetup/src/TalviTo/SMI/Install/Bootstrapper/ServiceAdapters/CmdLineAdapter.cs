/*
 * Turns an installer's raw command-line arguments into a CmdLine model by reflection, after
 * logging each argument. Parse calls Print first, then creates a default CmdLine and, for each
 * public property, looks for a matching "Name=value" argument and converts the value to the
 * property's enum, bool or string type. Arguments that match no property are ignored, and
 * properties with no matching argument keep CmdLine's defaults.
 */
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using TalviTo.SMI.Install.Bootstrapper.Models;

namespace TalviTo.SMI.Install.Bootstrapper.ServiceAdapters
{
    public class CmdLineAdapter : ICmdLineAdapter
    {
        private readonly ILogger<CmdLineAdapter> _logger;

        public CmdLineAdapter(ILogger<CmdLineAdapter> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Logs each argument on its own line; a null array logs a notice and returns, and an empty
        /// array logs only the opening message.
        /// </summary>
        public async Task Print(string[] args)
        {
            _logger.LogInformation("Printing command line arguments");

            //Print command line
            if (args == null)
            {
                _logger.LogInformation("No command line arguments");
                return;
            }
            foreach (string arg in args)
            {
                _logger.LogInformation(arg);
            }

            await Task.Yield();
        }

        public async Task<CmdLine> Parse(string[] args)
        {
            _logger.LogInformation("Parsing command line arguments");

            // Null input is reported both here and again inside Print, and Parse then returns a
            // default model.
            if (args == null)
            {
                _logger.LogInformation("No command line arguments");
            }

            await Print(args);

            //Parse model from command line
            CmdLine model = new CmdLine();
            if (args != null && args.Length > 0)
            {
                var properties = typeof(CmdLine).GetProperties();
                foreach (var property in properties)
                {
                    // Matching is a case-insensitive prefix test on the property name, so an
                    // argument like "SilentMode=1" also matches a property named "Silent".
                    // If several arguments match the same property the last one wins, and a null
                    // entry in args throws here.
                    string arg = args.LastOrDefault( (x) => x.StartsWith(property.Name ?? "", System.StringComparison.OrdinalIgnoreCase));
                    if (!string.IsNullOrEmpty(arg))
                    {
                        // Splitting only on the first '=' keeps any '=' inside the value as part
                        // of the value.
                        string[] parts = arg.Split(new[] { '=' }, 2);
                        if (parts != null && parts.Length == 2)
                        {
                            if( property.PropertyType.IsEnum)
                            {
                                // IsDefined with a string checks member names case-sensitively, so
                                // "Mode=silent" or a numeric "Mode=1" is logged as invalid and the
                                // property keeps its default.
                                if(System.Enum.IsDefined(property.PropertyType, parts[1]))
                                {
                                    var val = System.Enum.Parse(property.PropertyType, parts[1]);
                                    property.SetValue(model, val);
                                }
                                else
                                {
                                    _logger.LogError($"Invalid value for {property.Name}: {parts[1]}");
                                }
                            }
                            else if(property.PropertyType == typeof(bool))
                            {
                                bool result;
                                // TryParse accepts only "true" or "false", ignoring case, so
                                // "Silent=1" is logged and leaves the property unchanged.
                                if (bool.TryParse(parts[1], out result))
                                {
                                    property.SetValue(model, result);
                                }
                                else
                                {
                                    _logger.LogError($"Invalid value for {property.Name}: {parts[1]}");
                                }
                            }
                            else if (property.PropertyType == typeof(string))
                            {
                                // The value is stored as given, so "Path=" sets an empty string;
                                // properties of any other type are skipped without a log entry.
                                property.SetValue(model, parts[1]);
                            }
                        }
                        else if (parts != null && parts.Length == 1 && property.PropertyType == typeof(bool))
                        {
                            // A bare flag such as "Silent" with no '=' turns a bool property on;
                            // for enum or string properties a bare flag is ignored.
                            property.SetValue(model, true);
                        }
                    }
                }
            }

            return model;
        }
    }
}
