// Stand-in for the phone: runs the Edibles app on the Android stand-in, takes commands from stdin and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Edibles.Core;

namespace Device
{
    static class Program
    {
        const string Usage = "usage: Device [--data DIR] [--wwg THEME]";
        static bool embedded;

        // A view as shown: depth, whether it or a parent is invisible, its id name with #n when the id repeats.
        sealed class Shown
        {
            public View View;
            public int Depth;
            public bool Invisible;
            public string Id;
            public int N;
        }

        static int Main(string[] args)
        {
            // The phone's en-US: two decimals for "N" as on Android (ICU on Linux says three).
            var culture = new CultureInfo("en-US");
            culture.NumberFormat.NumberDecimalDigits = 2;
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = culture;
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = culture;

            var data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".edibles-device");
            string theme = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length)
                    data = args[++i];
                else if (args[i] == "--wwg" && i + 1 < args.Length)
                    theme = args[++i];
                else
                {
                    Console.Error.WriteLine(Usage);
                    return 2;
                }
            }
            Phone.DataDir = Path.GetFullPath(data);
            Directory.CreateDirectory(Phone.DataDir);

            // Saves run on timer threads: a crash there ends the app too.
            AppDomain.CurrentDomain.UnhandledException += (s, e) => Environment.Exit(Crash(e.ExceptionObject as Exception));
            SynchronizationContext.SetSynchronizationContext(Looper.Context);

            try
            {
                if (theme == null)
                {
                    var launcher = typeof(Bootstrapper).Assembly.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
                    Phone.App.StartActivity(launcher);
                }
                else
                {
                    // The embedding host app's part, and no more.
                    embedded = true;
                    Bootstrapper.InitWWG(Phone.App, () => Say("the host app's home is back"));
                    Bootstrapper.ChangeTheme(theme);
                    Phone.App.StartActivity(typeof(Edibles.Core.Activities.StartActivity));
                }
                Settle(null);

                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length == 0 || line.StartsWith("#"))
                        continue;
                    Console.WriteLine("> " + line);
                    if (line == "quit")
                        break;
                    var error = Execute(line, out var until);
                    if (error != null)
                        Console.WriteLine("error: " + error);
                    else
                        Settle(until);
                }
                return 0;
            }
            catch (Exception e)
            {
                return Crash(e);
            }
        }

        static int Crash(Exception e)
        {
            Console.WriteLine("*** the app crashed: " + e);
            Console.Out.Flush();
            return 1;
        }

        static void Say(string message)
        {
            Console.WriteLine("* " + message);
        }

        // Runs the UI thread until idle, then prints the screen (or ends when the back stack is empty).
        static void Settle(DateTime? until)
        {
            Looper.Run(until);
            if (Phone.Closed)
            {
                Say("the app has closed");
                Console.Out.Flush();
                Environment.Exit(0);
            }
            Print();
        }

        // Runs one command; returns an error (and changes nothing) when it can't be done.
        static string Execute(string line, out DateTime? until)
        {
            until = null;
            var parts = line.Split(' ', 3);
            var command = parts[0];
            var arg = parts.Length > 1 ? parts[1] : null;
            var rest = parts.Length > 2 ? parts[2] : null;
            var activity = Phone.Top;
            var dialog = OpenDialogs().LastOrDefault();

            switch (command)
            {
                case "tap" when arg != null:
                {
                    var error = Find(arg, rest, out var view);
                    if (error != null)
                        return error;
                    var target = view;
                    while (target != null && !target.HasClick)
                        target = target.Parent;
                    if (target == null)
                        return "nothing at " + arg + " reacts to a tap";
                    if (!target.Enabled)
                        return arg + " is disabled";
                    if (view is RadioButton radio)
                    {
                        var group = radio.Parent;
                        while (group != null && !(group is RadioGroup))
                            group = group.Parent;
                        if (group is RadioGroup radioGroup)
                            radioGroup.Check(radio.Id);
                        else
                            radio.Checked = true;
                    }
                    target.PerformClick();
                    return null;
                }
                case "type" when arg != null:
                {
                    var error = Find(arg, null, out var view);
                    if (error != null)
                        return error;
                    if (!(view is TextView text))
                        return arg + " is not a text field";
                    // Any TextView takes the text here, even a plain label, and the old text is
                    // replaced in one step; on Android only an editable view such as an EditText
                    // takes typed input, and it arrives a key at a time.
                    text.Text = rest ?? "";
                    return null;
                }
                case "pick" when rest != null:
                {
                    var error = Find(arg, null, out var view);
                    if (error != null)
                        return error;
                    if (!(view is NumberPicker picker))
                        return arg + " is not a number picker";
                    if (!int.TryParse(rest, out var value) || value < picker.MinValue || value > picker.MaxValue)
                        return $"{rest} is not in {picker.MinValue}..{picker.MaxValue}";
                    picker.Pick(value);
                    return null;
                }
                case "select" when rest != null:
                {
                    var error = Find(arg, null, out var view);
                    if (error != null)
                        return error;
                    if (!(view is Spinner spinner))
                        return arg + " is not a spinner";
                    if (!int.TryParse(rest, out var position) || spinner.Adapter == null || position < 0 || position >= spinner.Adapter.Count)
                        return $"{arg} has no item at position {rest}";
                    spinner.Select(position);
                    return null;
                }
                case "menu" when arg != null:
                {
                    if (dialog != null)
                        return "a dialog is open";
                    if (activity.ActionBar.Hidden)
                        return "the action bar is hidden";
                    IMenuItem item;
                    if (arg == "home")
                    {
                        if (!activity.ActionBar.HomeAsUp)
                            return "there is no up button";
                        item = new Android.Views.MenuItem(Android.Resource.Id.Home, "home");
                    }
                    else
                    {
                        item = activity.OptionsMenu?.Items.FirstOrDefault(i => AppRes.Name(i.ItemId) == arg);
                        if (item == null)
                            return "no menu item " + arg;
                    }
                    activity.OnMenuItemSelected(0, item);
                    return null;
                }
                case "back":
                    // The top dialog is dismissed whether or not it was made cancelable; on
                    // Android a dialog set not cancelable stays open when back is pressed.
                    if (dialog != null)
                        dialog.Dismiss();
                    else
                        activity.OnBackPressed();
                    return null;
                case "close":
                    if (dialog == null)
                        return "no dialog is open";
                    dialog.ButtonHandler?.Invoke(dialog, new DialogClickEventArgs());
                    dialog.Dismiss();
                    return null;
                case "rotate":
                {
                    if (activity.RequestedOrientation == ScreenOrientation.Portrait)
                    {
                        Say("this screen stays in portrait");
                        return null;
                    }
                    Phone.Landscape = !Phone.Landscape;
                    Say("turned to " + (Phone.Landscape ? "landscape" : "portrait"));
                    var changes = activity.GetType().GetCustomAttribute<ActivityAttribute>()?.ConfigurationChanges ?? 0;
                    // Orientation alone is enough here to keep the activity and call
                    // OnConfigurationChanged; on Android an app targeting API level 13 or higher
                    // must also list ScreenSize, or the activity is recreated.
                    if ((changes & ConfigChanges.Orientation) != 0)
                        activity.OnConfigurationChanged(new Configuration { Orientation = Phone.Landscape ? Orientation.Landscape : Orientation.Portrait });
                    else
                        activity.Recreate();
                    return null;
                }
                case "document" when arg != null:
                    if (!embedded)
                        return "document needs --wwg";
                    Bootstrapper.ShowDocument(activity, arg);
                    return null;
                case "wait" when arg != null:
                    if (!double.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds) || seconds < 0)
                        return "wait needs a number of seconds";
                    until = DateTime.UtcNow.AddSeconds(seconds);
                    return null;
                default:
                    return "unknown command: " + line + " (tap ID [n], type ID TEXT, pick ID VALUE, select ID POSITION, menu ID, back, close, rotate, document LANG, wait SECONDS, quit)";
            }
        }

        // The n-th (1-based) shown view with that id; the open dialog's views when there is one (it is modal).
        static string Find(string id, string nth, out View view)
        {
            view = null;
            if (AppRes.Id("Id", id) == 0)
                return "unknown id " + id;
            var dialog = OpenDialogs().LastOrDefault();
            var matches = (dialog != null ? Walk(dialog.View) : Walk(Phone.Top.ContentFrame)).Where(s => s.Id == id).ToList();
            if (matches.Count == 0)
                return id + " is not on the screen";
            var n = 1;
            if (nth != null && (!int.TryParse(nth, out n) || n < 1 || n > matches.Count))
                return $"{id} #{nth}: there are {matches.Count}";
            var shown = matches[n - 1];
            if (shown.Invisible)
                return id + " is invisible";
            if (!shown.View.Enabled)
                return id + " is disabled";
            view = shown.View;
            return null;
        }

        static IEnumerable<Dialog> OpenDialogs()
        {
            return Phone.Dialogs.Where(d => d.Owner == Phone.Top || !(d.Owner is Activity)).ToList();
        }

        static List<Shown> Walk(View root)
        {
            var list = new List<Shown>();
            if (root != null)
                Walk(root, 0, false, list);
            foreach (var same in list.Where(s => s.Id != null).GroupBy(s => s.Id).Where(g => g.Count() > 1))
            {
                var n = 1;
                foreach (var s in same)
                    s.N = n++;
            }
            return list;
        }

        // Gone views (and their children) are left out; plain containers without an id give their place to their children.
        static void Walk(View view, int depth, bool invisible, List<Shown> list)
        {
            if (view.Visibility == ViewStates.Gone)
                return;
            invisible |= view.Visibility == ViewStates.Invisible;
            var id = view.Id == 0 ? null : AppRes.Name(view.Id);
            var type = view.GetType();
            var plain = id == null && (type == typeof(LinearLayout) || type == typeof(FrameLayout) || type == typeof(ScrollView) || type == typeof(View));
            if (!plain)
                list.Add(new Shown { View = view, Depth = depth++, Invisible = invisible, Id = id });
            if (view is ViewGroup group)
                foreach (var child in group.Children.ToList())
                    Walk(child, depth, invisible, list);
            // Every adapter row is built and listed, each with a null convertView, unlike
            // Android's ListView, which asks the adapter only for the rows that fit on screen and
            // reuses their views.
            if (view is ListView listView && listView.Adapter != null)
                for (int i = 0; i < listView.Adapter.Count; i++)
                    Walk(listView.Adapter.GetView(i, null, listView), depth, invisible, list);
        }

        static string Quote(string text)
        {
            return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n") + "\"";
        }

        static string Line(Shown shown)
        {
            var view = shown.View;
            var line = new StringBuilder(new string(' ', 2 * shown.Depth)).Append(view.GetType().Name);
            if (shown.Id != null)
                line.Append(' ').Append(shown.Id).Append(shown.N > 0 ? "#" + shown.N : "");
            switch (view)
            {
                case TextView text:
                    line.Append(' ').Append(Quote(text.Text));
                    break;
                case NumberPicker picker:
                    line.Append($" value={picker.Value} range={picker.MinValue}..{picker.MaxValue}");
                    break;
                case Spinner spinner:
                    var items = Enumerable.Range(0, spinner.Adapter?.Count ?? 0).Select(i => (spinner.Adapter.GetView(i, null, spinner) as TextView)?.Text).ToList();
                    line.Append(spinner.Selected >= 0 && spinner.Selected < items.Count ? " " + Quote(items[spinner.Selected]) : " (nothing)");
                    line.Append(" of [" + string.Join(", ", items) + "]");
                    break;
                case ImageView image when image.Image != null:
                    line.Append(" image=" + image.Image);
                    break;
                case VideoView video:
                    line.Append(video.Video != null ? " video=" + video.Video : "").Append(video.Playing ? " playing" : "");
                    break;
            }
            if (view is RadioButton radio)
                line.Append(radio.Checked ? " checked" : " unchecked");
            if (view is CheckedTextView check)
                line.Append(check.Checked ? " checked" : " unchecked");
            if (!view.Enabled)
                line.Append(" disabled");
            if (shown.Invisible)
                line.Append(" (invisible)");
            return line.ToString();
        }

        static void Print()
        {
            var activity = Phone.Top;
            var screen = new StringBuilder("== " + activity.TitleText);
            var bar = activity.ActionBar;
            screen.Append(bar.Hidden ? " | bar hidden" : " | bar " + ((bar.Background as ColorDrawable)?.Color.ToString() ?? "default"));
            if (bar.HomeAsUp && !bar.Hidden)
                screen.Append(" | up");
            if (activity.Window.Background is BitmapDrawable background)
                screen.Append(" | background " + (background.Bitmap?.AssetPath ?? "bitmap"));
            if (Phone.Landscape && activity.RequestedOrientation != ScreenOrientation.Portrait)
                screen.Append(" | landscape");
            screen.AppendLine();

            var menu = activity.OptionsMenu?.Items ?? new List<Android.Views.MenuItem>();
            screen.AppendLine("menu: " + (bar.Hidden ? "(hidden)" : menu.Count == 0 ? "(none)" : string.Join(", ", menu.Select(i => AppRes.Name(i.ItemId) + " " + Quote(i.Title)))));

            foreach (var shown in Walk(activity.ContentFrame))
                screen.AppendLine(Line(shown));

            foreach (var dialog in OpenDialogs())
            {
                screen.AppendLine("-- dialog" + (dialog.Title != null ? " " + Quote(dialog.Title) : ""));
                if (dialog.Message != null)
                    screen.AppendLine("  message " + Quote(dialog.Message));
                foreach (var shown in Walk(dialog.View))
                    screen.AppendLine("  " + Line(shown));
                if (dialog.ButtonText != null)
                    screen.AppendLine("  button " + Quote(dialog.ButtonText));
            }
            // Each toast shows on the next printed screen only, since Print clears them below; on
            // Android a toast stays up for its short or long duration.
            foreach (var toast in Phone.Toasts)
                screen.AppendLine("toast " + Quote(toast));
            foreach (var uri in Phone.Opened)
                screen.AppendLine("opened " + uri);
            Phone.Toasts.Clear();
            Phone.Opened.Clear();

            Console.WriteLine(screen);
        }
    }
}
