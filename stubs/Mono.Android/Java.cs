// Stand-in for Mono.Android's Java.* types: the base object of bound classes, the exceptions and TimeUnit.
namespace Java.Lang
{
    public class Object : System.IDisposable
    {
        public void Dispose() { }
    }

    public class Exception : System.Exception
    {
        public Exception(string message) : base(message) { }
    }

    public class IllegalArgumentException : Exception
    {
        public IllegalArgumentException(string message) : base(message) { }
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
