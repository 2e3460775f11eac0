// Stand-in for the Android platform (Android.App: activities, the back stack, dialogs), written for this app.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; } = ScreenOrientation.Unspecified;
        public string Theme { get; set; }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    public class Activity : Context
    {
        internal readonly FrameLayout ContentFrame;
        internal string TitleText;
        internal Menu OptionsMenu;
        internal int RequestCode = -1;
        internal Activity Caller;
        internal Result ResultCode;
        internal Intent ResultData;
        internal bool Stopped = true;

        public Activity()
        {
            ContentFrame = new FrameLayout(this) { Id = Android.Resource.Id.Content };
            var attribute = GetType().GetCustomAttribute<ActivityAttribute>();
            TitleText = attribute?.Label ?? AppRes.AppLabel;
            RequestedOrientation = attribute?.ScreenOrientation ?? ScreenOrientation.Unspecified;
        }

        public Intent Intent { get; set; }

        /// <summary>
        /// Always non-null in this stub, unlike Android, where the action bar is null when the
        /// theme has none.
        /// </summary>
        public ActionBar ActionBar { get; } = new ActionBar();

        public Window Window { get; } = new Window();

        /// <summary>
        /// A fresh manager on every read that tracks no fragments, unlike Android, which keeps one
        /// manager per activity holding its fragments.
        /// </summary>
        public FragmentManager FragmentManager => new FragmentManager(this);

        public LayoutInflater LayoutInflater => new LayoutInflater(this);

        public MenuInflater MenuInflater => new MenuInflater();

        public Context BaseContext => Phone.App;

        public ScreenOrientation RequestedOrientation { get; set; }

        public void SetContentView(int layoutResID)
        {
            ContentFrame.RemoveAllViews();
            LayoutInflater.Load(this, layoutResID, ContentFrame);
        }

        public View FindViewById(int id)
        {
            return ContentFrame.Find(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)ContentFrame.Find(id);
        }

        public void SetTitle(int titleId)
        {
            TitleText = Resources.GetString(titleId);
        }

        // The theme's colours reach the screen through the action bar and window background the app sets.
        public void SetTheme(int resid)
        {
        }

        public void StartActivityForResult(Type activityType, int requestCode)
        {
            Phone.Start(this, new Intent(this, activityType), requestCode);
        }

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public void Finish()
        {
            Phone.Finish(this);
        }

        public void Recreate()
        {
            Phone.Recreate(this);
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            return false;
        }

        public virtual void OnConfigurationChanged(Configuration newConfig)
        {
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
        }

        // Lifecycle steps, called by the back stack.
        internal void Launch()
        {
            // The saved state is always null here, even after Recreate, unlike Android, which
            // passes the state saved before a recreation.
            OnCreate(null);
            Stopped = false;
            OnStart();
            var menu = new Menu();
            OptionsMenu = OnCreateOptionsMenu(menu) ? menu : null;
        }

        internal void Restart()
        {
            if (!Stopped)
                return;
            Stopped = false;
            OnStart();
        }

        internal void Stop()
        {
            if (Stopped)
                return;
            Stopped = true;
            OnStop();
        }

        internal void Destroy()
        {
            Stop();
            OnDestroy();
            Phone.Dialogs.RemoveAll(d => d.Owner == this);
        }

        internal void DeliverResult(Activity finished)
        {
            OnActivityResult(finished.RequestCode, finished.ResultCode, finished.ResultData);
        }
    }

    public class ActionBar
    {
        internal bool Hidden;
        internal bool HomeAsUp;
        internal Drawable Background;

        internal ActionBar()
        {
        }

        public void Hide()
        {
            Hidden = true;
        }

        public void Show()
        {
            Hidden = false;
        }

        public void SetBackgroundDrawable(Drawable d)
        {
            Background = d;
        }

        /// <summary>
        /// Ignores its argument, unlike Android, which shows or hides the title.
        /// </summary>
        public void SetDisplayShowTitleEnabled(bool showTitle)
        {
        }

        public void SetDisplayShowHomeEnabled(bool showHome)
        {
        }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
            HomeAsUp = showHomeAsUp;
        }

        public void SetHomeButtonEnabled(bool enabled)
        {
        }
    }

    public class Dialog : Java.Lang.Object
    {
        internal readonly Context Owner;
        internal string Title;
        internal string Message;
        internal View View;
        internal string ButtonText;
        internal EventHandler<DialogClickEventArgs> ButtonHandler;

        internal Dialog(Context context)
        {
            Owner = context;
        }

        public void Show()
        {
            if (!Phone.Dialogs.Contains(this))
                Phone.Dialogs.Add(this);
        }

        public void Dismiss()
        {
            Phone.Dialogs.Remove(this);
        }
    }

    public class AlertDialog : Dialog
    {
        AlertDialog(Context context) : base(context)
        {
        }

        public class Builder
        {
            readonly AlertDialog dialog;

            public Builder(Context context)
            {
                dialog = new AlertDialog(context);
            }

            public Builder SetView(View view)
            {
                dialog.View = view;
                return this;
            }

            public Builder SetTitle(string title)
            {
                dialog.Title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                dialog.Message = message;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.ButtonText = text;
                dialog.ButtonHandler = handler;
                return this;
            }

            /// <summary>
            /// Returns the same dialog on every call, unlike Android, which builds a new one each
            /// time.
            /// </summary>
            public AlertDialog Create()
            {
                return dialog;
            }

            public AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }
        }
    }

    public class DialogFragment : Java.Lang.Object
    {
        Dialog dialog;

        public Bundle Arguments { get; set; }

        public Activity Activity { get; private set; }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            return new Dialog(Activity);
        }

        /// <summary>
        /// The tag is ignored and no fragment is added to the transaction, unlike Android, which
        /// adds the fragment under that tag and commits.
        /// </summary>
        public void Show(FragmentTransaction transaction, string tag)
        {
            Activity = transaction.Activity;
            dialog = OnCreateDialog(null);
            dialog.Show();
        }

        public void Dismiss()
        {
            dialog?.Dismiss();
        }
    }

    public class FragmentManager
    {
        readonly Activity activity;

        internal FragmentManager(Activity activity)
        {
            this.activity = activity;
        }

        public FragmentTransaction BeginTransaction()
        {
            return new FragmentTransaction { Activity = activity };
        }
    }

    public class FragmentTransaction
    {
        internal Activity Activity;

        internal FragmentTransaction()
        {
        }
    }

    // The phone's state: the back stack (changed on the UI thread, in order, as Android does), dialogs, toasts, opened URIs.
    internal static class Phone
    {
        internal static readonly Context App = new Context();
        internal static readonly List<Activity> Stack = new List<Activity>();
        internal static readonly List<Dialog> Dialogs = new List<Dialog>();
        internal static readonly List<string> Toasts = new List<string>();
        internal static readonly List<string> Opened = new List<string>();
        internal static string DataDir;
        internal static bool Landscape;
        internal static bool Closed;

        internal static Activity Top => Stack.Count == 0 ? null : Stack[Stack.Count - 1];

        internal static object New(Type type, params object[] args)
        {
            try
            {
                return Activator.CreateInstance(type, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static void Start(Context from, Intent intent, int requestCode)
        {
            if (intent.Action == Intent.ActionView)
            {
                // Not an activity of the app: the phone would open it elsewhere.
                Opened.Add(intent.Data + (intent.MimeType != null ? " (" + intent.MimeType + ")" : ""));
                return;
            }
            // An intent without a component always throws here, while Android would also resolve
            // actions and categories to matching activities.
            if (intent.Component == null)
                throw new ActivityNotFoundException();

            Looper.Post(() =>
            {
                // ClearTask takes effect on its own here, while Android honours it only together
                // with NewTask; ClearTop is not acted on at all.
                if ((intent.Flags & ActivityFlags.ClearTask) != 0)
                    while (Stack.Count > 0)
                    {
                        var old = Top;
                        Stack.Remove(old);
                        old.Destroy();
                    }

                var below = Top;
                var activity = (Activity)New(intent.Component);
                activity.Intent = intent;
                activity.RequestCode = requestCode;
                activity.Caller = from as Activity;
                Stack.Add(activity);
                activity.Launch();
                below?.Stop();
            });
        }

        internal static void Finish(Activity activity)
        {
            Looper.Post(() =>
            {
                var index = Stack.IndexOf(activity);
                if (index < 0)
                    return;
                Stack.RemoveAt(index);
                activity.Destroy();
                if (Stack.Count == 0)
                {
                    Closed = true;
                    return;
                }
                if (index == Stack.Count)
                    Top.Restart();
                if (activity.RequestCode >= 0 && Stack.Contains(activity.Caller))
                    activity.Caller.DeliverResult(activity);
            });
        }

        internal static void Recreate(Activity old)
        {
            Looper.Post(() =>
            {
                var index = Stack.IndexOf(old);
                if (index < 0)
                    return;
                old.Destroy();
                var fresh = (Activity)New(old.GetType());
                fresh.Intent = old.Intent;
                fresh.RequestCode = old.RequestCode;
                fresh.Caller = old.Caller;
                Stack[index] = fresh;
                foreach (var a in Stack)
                    if (a.Caller == old)
                        a.Caller = fresh;
                fresh.Launch();
                if (fresh != Top)
                    fresh.Stop();
            });
        }
    }
}
