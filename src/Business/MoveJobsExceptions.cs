using System;

namespace Sage.CRE.PJMoveJobsBusiness
{
    /// <summary>The destination's custom fields differ from the source's or could not be copied.</summary>
    public class MoveJobsCustomFieldsException : Exception
    {
        public MoveJobsCustomFieldsException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>The destination's custom logs differ from the source's or could not be copied.</summary>
    public class MoveJobsCustomLogsException : Exception
    {
        public MoveJobsCustomLogsException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// The destination's PJ files can't be opened. Data may hold "ErrorTitle",
    /// "PreProcessingPageAddition" and "UnhandledError" for the preprocessing page.
    /// </summary>
    public class MoveJobsPJFilesAccessibilityException : Exception
    {
        public MoveJobsPJFilesAccessibilityException(string message) : base(message) { }
    }
}
