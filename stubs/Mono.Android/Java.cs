// Stand-in for Mono.Android's Java.* types: the base object of bound classes, java.lang.String, the exceptions,
// TimeUnit and Java.Interop's Export, which names a method for the page's JavaScript to call (WebView).
namespace Java.Lang
{
    public class Object : System.IDisposable
    {
        public void Dispose() { }

        /// <summary>As in Mono.Android, a .NET value stands where a Java object is wanted, boxed as its Java class.</summary>
        public static implicit operator Object(int value) => new Boxed(value);
        public static implicit operator Object(string value) => value == null ? null : new String(value);

        class Boxed : Object
        {
            readonly object _value;

            public Boxed(object value) { _value = value; }

            public override string ToString() => System.Convert.ToString(_value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public sealed class String : Object
    {
        readonly string _value;

        public String(string value) { _value = value; }

        public override string ToString() => _value;
    }

    public class Exception : System.Exception
    {
        public Exception(string message) : base(message) { }
    }

    public class IllegalArgumentException : Exception
    {
        public IllegalArgumentException(string message) : base(message) { }
    }

    public class SecurityException : Exception
    {
        public SecurityException(string message) : base(message) { }
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException(string message) : base(message) { }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message) { }
    }
}

namespace Java.Net
{
    public class SocketTimeoutException : Java.IO.IOException
    {
        public SocketTimeoutException(string message) : base(message) { }
    }
}

namespace Java.Util.Concurrent
{
    public sealed class TimeUnit : Java.Lang.Object
    {
        TimeUnit() { }

        public static TimeUnit Seconds { get; } = new TimeUnit();

        public long ToMillis(long duration) => duration * 1000;
    }
}

namespace Java.Interop
{
    /// <summary>Exports the method to Java under the name: a web view's JavaScript interface calls it so.</summary>
    [System.AttributeUsage(System.AttributeTargets.Method)]
    public sealed class ExportAttribute : System.Attribute
    {
        public ExportAttribute(string name) { Name = name; }

        public string Name { get; }
    }
}
