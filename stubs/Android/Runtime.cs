// Stand-in for the Android platform (Android.Runtime, Android.Resource and the resource tables), written for this app.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        internal readonly string FullName;

        public ResourceDesignerAttribute(string fullName)
        {
            FullName = fullName;
        }

        public bool IsApplication { get; set; }
    }

    public static class ResourceIdManager
    {
        // Ids are final here: nothing to update.
        public static void UpdateIdValues()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}

namespace Android
{
    // The platform's own resources.
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Content = 0x01020002;
            public const int Home = 0x0102002c;
        }

        public sealed class Layout
        {
            public const int SimpleSpinnerItem = 0x01090008;
            public const int SimpleSpinnerDropDownItem = 0x01090009;
        }
    }

    // The app's resources: ids from its Resource class (found through ResourceDesignerAttribute), values from the XML files beside Edibles.dll.
    internal static class AppRes
    {
        internal static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
        internal static readonly string Dir = Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static readonly string AssetsDir = Path.Combine(AppContext.BaseDirectory, "Assets");

        static readonly object gate = new object();
        static Dictionary<string, int> ids;          // "Kind/name" -> id
        static Dictionary<int, string> names;        // id -> name
        static int nextId = 0x7f300000;

        static readonly Lazy<Dictionary<string, string>> strings = new Lazy<Dictionary<string, string>>(() =>
            Xml("values/strings.xml").Elements("string").ToDictionary(e => (string)e.Attribute("name"), e => Unescape(e.Value)));

        static readonly Lazy<Dictionary<string, List<string>>> arrays = new Lazy<Dictionary<string, List<string>>>(() =>
            Xml("values/arrays.xml").Elements("string-array").ToDictionary(e => (string)e.Attribute("name"), e => e.Elements("item").Select(i => Resolve(Unescape(i.Value))).ToList()));

        static readonly Lazy<XElement> manifest = new Lazy<XElement>(() =>
        {
            var path = Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml");
            return File.Exists(path) ? XDocument.Load(path).Root : new XElement("manifest");
        });

        internal static string Package => (string)manifest.Value.Attribute("package") ?? "";

        internal static string AppLabel => Resolve((string)manifest.Value.Element("application")?.Attribute(A + "label") ?? "");

        static void Load()
        {
            lock (gate)
            {
                if (ids != null)
                    return;

                var designerSource = AppDomain.CurrentDomain.GetAssemblies()
                    .Select(a => (Assembly: a, Attr: a.GetCustomAttribute<Runtime.ResourceDesignerAttribute>()))
                    .FirstOrDefault(x => x.Attr != null);
                var designer = designerSource.Attr == null ? null : designerSource.Assembly.GetType(designerSource.Attr.FullName);
                if (designer == null)
                    throw new InvalidOperationException("No assembly carries [ResourceDesigner] with the app's Resource class");

                var newIds = new Dictionary<string, int>();
                var newNames = new Dictionary<int, string>();
                foreach (var kind in designer.GetNestedTypes())
                    foreach (var f in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                    {
                        var id = (int)f.GetValue(null);
                        newIds[kind.Name + "/" + f.Name] = id;
                        newNames[id] = f.Name;
                    }
                names = newNames;
                ids = newIds;
            }
        }

        // 0 when the app has no such resource.
        internal static int Id(string kind, string name)
        {
            Load();
            lock (gate)
                return ids.TryGetValue(kind + "/" + name, out var id) ? id : 0;
        }

        internal static string Name(int id)
        {
            Load();
            lock (gate)
                return names.TryGetValue(id, out var name) ? name : null;
        }

        // "@+id/x" (or "@id/x"): the app's id, or a new one as aapt would make for an id no code names.
        internal static int ViewId(string value)
        {
            var name = value.Substring(value.IndexOf('/') + 1);
            var id = Id("Id", name);
            if (id != 0)
                return id;
            lock (gate)
            {
                id = nextId++;
                ids["Id/" + name] = id;
                names[id] = name;
                return id;
            }
        }

        internal static string String(string name)
        {
            return strings.Value.TryGetValue(name, out var s) ? s : throw new KeyNotFoundException("No string resource '" + name + "' in values/strings.xml");
        }

        internal static List<string> Array(string name)
        {
            return arrays.Value.TryGetValue(name, out var a) ? a : throw new KeyNotFoundException("No string-array '" + name + "' in values/arrays.xml");
        }

        // "@string/x" gives the string, anything else is literal text.
        internal static string Resolve(string value)
        {
            return value != null && value.StartsWith("@string/") ? String(value.Substring(8)) : value;
        }

        internal static XElement Xml(string relativePath)
        {
            return XDocument.Load(Path.Combine(Dir, relativePath)).Root;
        }

        // Android's rules for text in XML values: quotes keep whitespace, otherwise it collapses; backslash escapes.
        static string Unescape(string s)
        {
            s = s.Trim();
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"')
                s = s.Substring(1, s.Length - 2);
            else
                s = Regex.Replace(s, @"\s+", " ");
            return Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value);
        }

        static readonly Regex javaFormat = new Regex(@"%(?:(\d+)\$)?([sd%])");

        // Java's format (%s, %d, %1$s, %%) applied to the arguments.
        internal static string Format(string format, object[] args)
        {
            int next = 0;
            // Java's formatter also takes widths, precisions and conversions such as %.2f or %x;
            // this stub replaces only %s, %d and %% and leaves any other specifier in the text as
            // written.
            return javaFormat.Replace(format, m =>
            {
                if (m.Groups[2].Value == "%")
                    return "%";
                return Convert.ToString(args[m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++]);
            });
        }
    }
}
