// Stand-in for the Java API (Java.Lang, Java.IO, Java.Util) as Xamarin binds it, written for this app.
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Device")]

namespace Java.Lang
{
    public interface ICharSequence
    {
    }

    public class Object : IDisposable
    {
        internal object Boxed;

        public static implicit operator Object(int value)
        {
            return new Object { Boxed = value };
        }

        public static implicit operator Object(string value)
        {
            return new String(value);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releases nothing here, unlike Xamarin, where disposing frees the reference to the Java
        /// object behind it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public override string ToString()
        {
            return Boxed != null ? Boxed.ToString() : base.ToString();
        }
    }

    public sealed class String : Object, ICharSequence
    {
        public String(string value)
        {
            Boxed = value;
        }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        readonly string path;

        internal File(string path)
        {
            this.path = path;
        }

        public File(File dir, string name)
        {
            path = System.IO.Path.Combine(dir.path, name);
        }

        public string Name => System.IO.Path.GetFileName(path);

        public override string ToString()
        {
            return path;
        }
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        public Locale(string language)
        {
            Boxed = language;
        }

        public static Locale Default { get; set; } = new Locale("en");
    }
}
