/*
 * Declares three exception types, for configuration parsing, registry access and invalid commands,
 * that only hand a message, and for parsing the inner exception, to Exception.
 */
using System;

namespace Priritia.Common.Configuration.Exceptions
{
    public class ConfigurationParsingException : Exception
    {
        public ConfigurationParsingException(string message, Exception innerException) : base(message, innerException) { }
    }
}

namespace Priritia.Common.Library.System.Registry
{
    public class RegistryManagerException : Exception
    {
        public RegistryManagerException(string message) : base(message) { }
    }
}

namespace Priritia.DesktopSearch.Common.CommandLine
{
    public class InvalidCommandException : Exception
    {
        public InvalidCommandException(string message) : base(message) { }
    }
}
