// Stand-in for the Android platform (Android.Content, Android.Content.PM, Android.Content.Res), written for this app.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using Android.App;
using Android.Content.Res;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        internal Context()
        {
        }

        public Resources Resources => Resources.Instance;

        public AssetManager Assets => AssetManager.Instance;

        public Context ApplicationContext => Phone.App;

        public string PackageName => AppRes.Package;

        public Java.IO.File FilesDir => new Java.IO.File(Phone.DataDir);

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return SharedPreferences.Get(name);
        }

        public Stream OpenFileOutput(string name, FileCreationMode mode)
        {
            return new FileStream(Path.Combine(Phone.DataDir, name), mode == FileCreationMode.Append ? FileMode.Append : FileMode.Create);
        }

        public void StartActivity(Type type)
        {
            StartActivity(new Intent(this, type));
        }

        public void StartActivity(Intent intent)
        {
            Phone.Start(this, intent, -1);
        }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";

        internal readonly Type Component;
        internal readonly string Action;
        internal Net.Uri Data;
        internal string MimeType;
        internal ActivityFlags Flags;
        readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent()
        {
        }

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent PutExtra(string name, bool value)
        {
            extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public bool GetBooleanExtra(string name, bool defaultValue)
        {
            return extras.TryGetValue(name, out var value) && value is bool b ? b : defaultValue;
        }

        public string GetStringExtra(string name)
        {
            return extras.TryGetValue(name, out var value) ? value as string : null;
        }

        public void RemoveExtra(string name)
        {
            extras.Remove(name);
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent SetDataAndType(Net.Uri data, string type)
        {
            Data = data;
            MimeType = type;
            return this;
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTask = 0x8000,
        ClearTop = 0x4000000,
        NewTask = 0x10000000
    }

    public enum FileCreationMode
    {
        Private = 0,
        WorldReadable = 1,
        Append = 0x8000
    }

    public class ActivityNotFoundException : Exception
    {
    }

    public class DialogClickEventArgs : EventArgs
    {
        internal DialogClickEventArgs()
        {
        }
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor PutString(string key, string value);
        void Apply();
    }

    // A JSON file per name in the data folder; one lock for all (saves come from timer threads).
    internal sealed class SharedPreferences : ISharedPreferences
    {
        static readonly object gate = new object();
        static readonly Dictionary<string, SharedPreferences> opened = new Dictionary<string, SharedPreferences>();

        readonly string path;
        readonly Dictionary<string, string> values;

        SharedPreferences(string path)
        {
            this.path = path;
            values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
        }

        internal static SharedPreferences Get(string name)
        {
            lock (gate)
            {
                if (!opened.TryGetValue(name, out var prefs))
                    opened[name] = prefs = new SharedPreferences(Path.Combine(Phone.DataDir, name + ".json"));
                return prefs;
            }
        }

        public string GetString(string key, string defValue)
        {
            lock (gate)
                return values.TryGetValue(key, out var value) ? value : defValue;
        }

        public ISharedPreferencesEditor Edit()
        {
            return new Editor(this);
        }

        sealed class Editor : ISharedPreferencesEditor
        {
            readonly SharedPreferences prefs;
            readonly List<(string Key, string Value, bool Remove)> changes = new List<(string, string, bool)>();

            internal Editor(SharedPreferences prefs)
            {
                this.prefs = prefs;
            }

            public ISharedPreferencesEditor Remove(string key)
            {
                changes.Add((key, null, true));
                return this;
            }

            public ISharedPreferencesEditor PutString(string key, string value)
            {
                changes.Add((key, value, false));
                return this;
            }

            /// <summary>
            /// Writes to disk at once under the lock and applies changes in call order, unlike
            /// Android, whose apply writes in the background and makes every removal before any
            /// put, so a remove after a put of the same key keeps the value there but deletes it
            /// here.
            /// </summary>
            public void Apply()
            {
                lock (gate)
                {
                    foreach (var change in changes)
                    {
                        if (change.Remove)
                            prefs.values.Remove(change.Key);
                        else
                            prefs.values[change.Key] = change.Value;
                    }
                    var temp = prefs.path + ".tmp";
                    File.WriteAllText(temp, JsonSerializer.Serialize(prefs.values, new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
                    File.Move(temp, prefs.path, true);
                }
            }
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Portrait = 1,
        Sensor = 4
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();
        internal Configuration Configuration = new Configuration();

        public Util.DisplayMetrics DisplayMetrics { get; } = new Util.DisplayMetrics();

        public string GetString(int id)
        {
            // An unknown id throws KeyNotFoundException here, where Android throws
            // Resources.NotFoundException.
            return AppRes.String(AppRes.Name(id) ?? throw new KeyNotFoundException("No string resource with id " + id));
        }

        public string GetString(int id, params Java.Lang.Object[] formatArgs)
        {
            return AppRes.Format(GetString(id), formatArgs.Select(a => a?.Boxed).ToArray());
        }

        // "Theme.Edibles.Blue" as a style is Resource.Style.Theme_Edibles_Blue; 0 when there is none.
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            // The package argument is ignored here.
            return AppRes.Id(char.ToUpperInvariant(defType[0]) + defType.Substring(1), name.Replace('.', '_'));
        }

        public void UpdateConfiguration(Configuration config, Util.DisplayMetrics dm)
        {
            // The display metrics argument is ignored here, while Android applies them too.
            Configuration = config;
        }
    }

    public class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();

        // The file under the Assets folder beside Edibles.dll; a missing one throws.
        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(AppRes.AssetsDir, fileName));
        }
    }

    public class Configuration : Java.Lang.Object
    {
        public Java.Util.Locale Locale { get; set; }

        public Orientation Orientation { get; set; } = Orientation.Portrait;
    }

    public enum Orientation
    {
        Portrait = 1,
        Landscape = 2
    }
}
