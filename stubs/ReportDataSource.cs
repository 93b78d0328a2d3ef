// Stand-in for Microsoft's ReportViewer (Microsoft.Reporting.WinForms), which no registry here serves.
using System;
using System.Collections.Specialized;

namespace Microsoft.Reporting.WinForms
{
    public sealed class ReportDataSource
    {
        public ReportDataSource(string name, object value)
        {
            this.Name = name;
            this.Value = value;
        }

        public string Name { get; set; }
        public object Value { get; set; }
    }

    public sealed class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            this.Name = name;
            this.Values.Add(value);
        }

        public string Name { get; set; }
        public StringCollection Values { get; } = new StringCollection();
    }

    /// <summary>
    /// Empty here; the real Warning carries details such as Message and Severity.
    /// </summary>
    public sealed class Warning
    {
    }

    public sealed class LocalProcessingException : Exception
    {
        public LocalProcessingException(string message) : base(message)
        {
        }
    }
}
