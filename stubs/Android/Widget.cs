// Stand-in for the Android platform (Android.Widget), written for this app.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public GravityFlags Gravity { get; set; }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public float WeightSum { get; set; }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, float weight) : base(width, height)
            {
                Weight = weight;
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source.Width, source.Height)
            {
            }

            public float Weight { get; set; }

            public GravityFlags Gravity { get; set; }
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool FullScroll(FocusSearchDirection direction)
        {
            // Scrolls nothing and always returns true; Android moves the view to its top or bottom
            // edge.
            return true;
        }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        // Checks the button with that id and unchecks the others.
        public void Check(int id)
        {
            foreach (var button in Buttons(this))
                button.Checked = button.Id == id;
        }

        static IEnumerable<RadioButton> Buttons(ViewGroup group)
        {
            foreach (var child in group.Children)
            {
                if (child is RadioButton button)
                    yield return button;
                else if (child is ViewGroup inner)
                    foreach (var b in Buttons(inner))
                        yield return b;
            }
        }
    }

    public class TextView : View
    {
        string text = "";

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs is XmlAttributes a)
                text = AppRes.Resolve(a["text"]) ?? "";
        }

        public TextView(Context context, IAttributeSet attrs, int defStyle) : this(context, attrs)
        {
        }

        // Setting the text raises TextChanged.
        public string Text
        {
            get => text;
            set
            {
                text = value ?? "";
                TextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            set => Text = value?.ToString();
        }

        public event EventHandler TextChanged;

        public void SetTextColor(Color color)
        {
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class RadioButton : Button
    {
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Setting it leaves the other buttons alone here; on Android, checking a button in a
        /// RadioGroup unchecks the one checked before.
        /// </summary>
        public bool Checked { get; set; }
    }

    public class CheckedTextView : TextView
    {
        public CheckedTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool Checked { get; set; }
    }

    public class ImageView : View
    {
        internal string Image;

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var src = (attrs as XmlAttributes)?["src"];
            Image = src?.Substring(src.IndexOf('/') + 1);
        }

        // Shows the drawable's name.
        public void SetImageResource(int resId)
        {
            Image = AppRes.Name(resId);
        }

        // Shows the bitmap's asset path.
        public void SetImageBitmap(Bitmap bm)
        {
            Image = bm == null ? null : bm.AssetPath ?? "bitmap";
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class VideoView : View
    {
        internal Net.Uri Video;
        internal bool Playing;

        public VideoView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler Prepared;

        public void SetVideoURI(Net.Uri uri)
        {
            Video = uri;
        }

        public void SetMediaController(MediaController controller)
        {
        }

        public void Start()
        {
            Playing = true;
            // Raised from Start here; Android raises it once the media from SetVideoURI is
            // prepared, without waiting for Start.
            Prepared?.Invoke(this, EventArgs.Empty);
        }
    }

    public class MediaController
    {
        public MediaController(Context context)
        {
        }

        public void SetAnchorView(View view)
        {
        }
    }

    public enum NumberPickerScrollState
    {
        Idle = 0
    }

    public class NumberPicker : LinearLayout
    {
        int value;
        IOnScrollListener scrollListener;

        public NumberPicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Changing a bound leaves Value as it is here; Android pulls the current value into the
        /// new range.
        /// </summary>
        public int MinValue { get; set; }

        public int MaxValue { get; set; }

        public int Value
        {
            get => value;
            // Always clamped here, so with 1 to 10 a value of 12 gives 10; Android wraps
            // out-of-range values around instead when the wheel wraps.
            set => this.value = Math.Max(MinValue, Math.Min(MaxValue, value));
        }

        public event EventHandler<ValueChangeEventArgs> ValueChanged;

        public void SetOnScrollListener(IOnScrollListener onScrollListener)
        {
            scrollListener = onScrollListener;
        }

        // As a person scrolls it: ValueChanged, then the scroll listener's Idle.
        internal void Pick(int newValue)
        {
            var old = value;
            Value = newValue;
            if (value != old)
                ValueChanged?.Invoke(this, new ValueChangeEventArgs(value));
            scrollListener?.OnScrollStateChange(this, NumberPickerScrollState.Idle);
        }

        public interface IOnScrollListener
        {
            void OnScrollStateChange(NumberPicker view, NumberPickerScrollState scrollState);
        }

        public class ValueChangeEventArgs : EventArgs
        {
            internal ValueChangeEventArgs(int newVal)
            {
                NewVal = newVal;
            }

            public int NewVal { get; }
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        BaseAdapter adapter;

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public BaseAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                AdapterChanged();
            }
        }

        internal virtual void AdapterChanged()
        {
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            internal ItemSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }
    }

    public class ListView : AdapterView
    {
        /// <summary>
        /// Builds no rows: nothing here calls the adapter's GetView, where Android builds a view
        /// for each visible row.
        /// </summary>
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class Spinner : AdapterView
    {
        static readonly List<Spinner> pendingLayout = new List<Spinner>();
        internal int Selected = -1;

        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        internal override void AdapterChanged()
        {
            Selected = Adapter != null && Adapter.Count > 0 ? 0 : -1;
            if (!pendingLayout.Contains(this))
                pendingLayout.Add(this);
        }

        // Run when the UI thread is idle, as Android's layout does: each spinner whose adapter was set reports its first item.
        internal static bool Layout()
        {
            if (pendingLayout.Count == 0)
                return false;
            var spinners = pendingLayout.ToArray();
            pendingLayout.Clear();
            foreach (var spinner in spinners.Where(s => s.Selected >= 0))
                spinner.ItemSelected?.Invoke(spinner, new ItemSelectedEventArgs(spinner.Selected));
            return true;
        }

        internal void Select(int position)
        {
            if (position == Selected)
                return;
            Selected = position;
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(position));
        }
    }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        public virtual int ViewTypeCount => 1;

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }

    public class ArrayAdapter : BaseAdapter
    {
        readonly Context context;
        readonly List<string> items;

        ArrayAdapter(Context context, List<string> items)
        {
            this.context = context;
            this.items = items;
        }

        // Reads the string-array from values/arrays.xml.
        public static ArrayAdapter CreateFromResource(Context context, int textArrayResId, int textViewResId)
        {
            // The item layout id is ignored; Android inflates that layout for each item.
            return new ArrayAdapter(context, AppRes.Array(AppRes.Name(textArrayResId)));
        }

        public void SetDropDownViewResource(int resource)
        {
        }

        public override int Count => items.Count;

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Makes a new TextView on each call and ignores convertView; Android inflates the item
            // layout and reuses convertView when given one.
            return new TextView(context) { Text = items[position] };
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public class Toast
    {
        readonly string text;

        Toast(string text)
        {
            this.text = text;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            // The duration is ignored; on Android it sets how long the toast stays up.
            return new Toast(text);
        }

        // The device prints it once.
        public void Show()
        {
            Phone.Toasts.Add(text);
        }
    }
}
