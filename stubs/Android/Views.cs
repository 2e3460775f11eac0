// Stand-in for the Android platform (Android.Views, Android.Util, layout and menu inflation), written for this app.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;

namespace Android.Util
{
    public interface IAttributeSet
    {
    }

    // The attributes of a layout element.
    internal sealed class XmlAttributes : IAttributeSet
    {
        readonly XElement element;

        internal XmlAttributes(XElement element)
        {
            this.element = element;
        }

        internal string this[string name] => (string)element.Attribute(AppRes.A + name);
    }

    public class DisplayMetrics
    {
        /// <summary>
        /// Fixed at 2 here, where Android reports the device's own density.
        /// </summary>
        public float Density { get; } = 2f;
    }
}

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    [Flags]
    public enum GravityFlags
    {
        CenterHorizontal = 1,
        FillHorizontal = 7,
        CenterVertical = 16,
        Center = 17,
        ClipVertical = 128
    }

    public enum FocusSearchDirection
    {
        Up = 33
    }

    public enum DescendantFocusability
    {
        BlockDescendants = 0x60000
    }

    public class View : Java.Lang.Object
    {
        internal int Id;
        internal ViewGroup Parent;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
            if (attrs is XmlAttributes a)
            {
                if (a["id"] != null)
                    Id = AppRes.ViewId(a["id"]);
                Visibility = a["visibility"] == "gone" ? ViewStates.Gone : a["visibility"] == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            }
        }

        public View(Context context, IAttributeSet attrs, int defStyle) : this(context, attrs)
        {
        }

        public Context Context { get; }

        public Resources Resources => Context.Resources;

        public ViewStates Visibility { get; set; }

        public bool Enabled { get; set; } = true;

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public float ScaleY { get; set; } = 1;

        public int MeasuredWidth { get; private set; }

        public event EventHandler Click;

        internal bool HasClick => Click != null;

        internal void PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }

        public static View Inflate(Context context, int resource, ViewGroup root)
        {
            return LayoutInflater.Load(context, resource, root);
        }

        public View FindViewById(int id)
        {
            return Find(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)Find(id);
        }

        internal virtual View Find(int id)
        {
            return Id == id ? this : null;
        }

        public ViewPropertyAnimator Animate()
        {
            return new ViewPropertyAnimator(this);
        }

        public bool RequestFocus()
        {
            // Always true with no focus moved; Android returns false when the view cannot take
            // focus.
            return true;
        }

        // Painting only: nothing is drawn here.
        public void SetBackgroundColor(Color color)
        {
        }

        public void SetBackgroundDrawable(Drawable d)
        {
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
        }

        // No measuring pass runs here.
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
        }

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            // Only the width is kept; Android also records the height.
            MeasuredWidth = measuredWidth;
        }
    }

    public abstract class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        protected ViewGroup(Context context) : base(context)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public int ChildCount => Children.Count;

        public DescendantFocusability DescendantFocusability { get; set; }

        public View GetChildAt(int index)
        {
            return Children[index];
        }

        public void AddView(View child)
        {
            // Android throws when the child already has a parent; this stub takes it over, and the
            // old parent still lists it.
            child.Parent = this;
            child.LayoutParameters = child.LayoutParameters ?? new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            Children.Add(child);
        }

        public void RemoveAllViews()
        {
            Children.ForEach(c => c.Parent = null);
            Children.Clear();
        }

        internal override View Find(int id)
        {
            return base.Find(id) ?? Children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
        }

        public class LayoutParams
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public int TopMargin { get; set; }
            public int BottomMargin { get; set; }
        }
    }

    // Animations end at once.
    public class ViewPropertyAnimator
    {
        readonly View view;
        float? scaleY;

        internal ViewPropertyAnimator(View view)
        {
            this.view = view;
        }

        public ViewPropertyAnimator ScaleY(float value)
        {
            scaleY = value;
            return this;
        }

        public ViewPropertyAnimator SetDuration(long duration)
        {
            return this;
        }

        public void Start()
        {
            if (scaleY.HasValue)
                view.ScaleY = scaleY.Value;
        }
    }

    public class Window
    {
        internal Drawable Background;

        internal Window()
        {
        }

        public void SetBackgroundDrawable(Drawable drawable)
        {
            Background = drawable;
        }
    }

    public interface IMenu
    {
    }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    internal sealed class Menu : IMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();
    }

    internal sealed class MenuItem : IMenuItem
    {
        internal MenuItem(int id, string title)
        {
            ItemId = id;
            Title = title;
        }

        public int ItemId { get; }

        internal string Title { get; }
    }

    // Reads Resources/menu/<name>.xml.
    public class MenuInflater
    {
        internal MenuInflater()
        {
        }

        public void Inflate(int menuRes, IMenu menu)
        {
            // Only top-level items are read, with just id and title; Android also reads items
            // inside a group element and attributes such as icon.
            foreach (var item in AppRes.Xml("menu/" + AppRes.Name(menuRes) + ".xml").Elements("item"))
                ((Menu)menu).Items.Add(new MenuItem(AppRes.ViewId((string)item.Attribute(AppRes.A + "id")), AppRes.Resolve((string)item.Attribute(AppRes.A + "title"))));
        }
    }

    // Reads Resources/layout/<name>.xml: Android widgets by simple name, the app's own views by full type name.
    public class LayoutInflater
    {
        readonly Context context;

        internal LayoutInflater(Context context)
        {
            this.context = context;
        }

        public View Inflate(int resource, ViewGroup root)
        {
            return Load(context, resource, root);
        }

        internal static View Load(Context context, int resource, ViewGroup root)
        {
            var name = AppRes.Name(resource) ?? throw new ArgumentException("No layout with id " + resource);
            var view = Create(context, AppRes.Xml("layout/" + name + ".xml"), root, name);
            if (root == null)
                return view;
            root.AddView(view);
            return root;
        }

        static View Create(Context context, XElement element, ViewGroup parent, string layout)
        {
            var name = element.Name.LocalName;
            // Android also tries android.view and android.webkit for short names and expands
            // include and merge elements; here a short name other than View is looked up only in
            // Android.Widget, so those tags throw.
            var type = name.Contains('.')
                ? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
                : name == "View" ? typeof(View) : typeof(View).Assembly.GetType("Android.Widget." + name);
            if (type == null || !typeof(View).IsAssignableFrom(type) || type.IsAbstract)
                throw new InvalidOperationException("Unknown view <" + name + "> in layout " + layout);

            var attrs = new XmlAttributes(element);
            var view = (View)Phone.New(type, context, attrs);
            int width = Size(attrs["layout_width"]), height = Size(attrs["layout_height"]);
            view.LayoutParameters = parent is LinearLayout ? new LinearLayout.LayoutParams(width, height)
                : parent is FrameLayout ? new FrameLayout.LayoutParams(width, height)
                : new ViewGroup.LayoutParams(width, height);

            if (view is ViewGroup group)
                foreach (var child in element.Elements().Where(e => e.Name.LocalName != "requestFocus"))
                    group.AddView(Create(context, child, group, layout));
            return view;
        }

        // match_parent -1, wrap_content -2, "NNdp" in pixels.
        static int Size(string value)
        {
            if (value == "match_parent" || value == "fill_parent")
                return ViewGroup.LayoutParams.MatchParent;
            // A missing value gives wrap_content here, where Android fails the inflation when
            // layout_width or layout_height is absent.
            var number = Regex.Match(value ?? "", @"^[\d.]+");
            if (!number.Success)
                return ViewGroup.LayoutParams.WrapContent;
            var size = float.Parse(number.Value, CultureInfo.InvariantCulture);
            // Only dp and dip are scaled, so 12dp gives 24 at density 2; sp, pt, in and mm come
            // out as the bare number, which Android would convert.
            return (int)(value.EndsWith("dp") || value.EndsWith("dip") ? size * Resources.Instance.DisplayMetrics.Density : size);
        }
    }
}
