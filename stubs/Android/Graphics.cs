// Stand-in for the Android platform (Android.Graphics, Android.Graphics.Drawables), written for this app.
using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b)
        {
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
            A = 255;
        }

        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public byte A { get; set; }

        public static Color White => new Color(255, 255, 255);

        public static Color Transparent => new Color { A = 0 };

        // "#RRGGBB" or "#AARRGGBB".
        public static Color ParseColor(string colorString)
        {
            // Android also accepts color names such as red; this stub reads only hex digits, so a
            // name makes uint.Parse throw.
            var argb = uint.Parse(colorString.TrimStart('#'), NumberStyles.HexNumber);
            return new Color((int)(argb >> 16) & 255, (int)(argb >> 8) & 255, (int)argb & 255) { A = colorString.Length > 7 ? (byte)(argb >> 24) : (byte)255 };
        }

        public static explicit operator int(Color color)
        {
            return color.A << 24 | color.R << 16 | color.G << 8 | color.B;
        }

        public override string ToString()
        {
            return $"#{R:X2}{G:X2}{B:X2}";
        }
    }

    // Holds the bytes it was decoded from and, for an asset, the asset's path.
    public class Bitmap : Java.Lang.Object
    {
        internal byte[] Bytes;
        internal string AssetPath;

        public int Density { get; set; }
    }

    public static class BitmapFactory
    {
        /// <summary>
        /// Android decodes pixels and returns null for data it cannot decode; this stub keeps the
        /// raw bytes and always returns a Bitmap.
        /// </summary>
        public static Bitmap DecodeStream(Stream stream)
        {
            var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            var path = (stream as FileStream)?.Name;
            var relative = path == null ? null : System.IO.Path.GetRelativePath(AppRes.AssetsDir, path);
            return new Bitmap
            {
                Bytes = buffer.ToArray(),
                AssetPath = relative == null || relative.StartsWith("..") ? null : relative.Replace('\\', '/')
            };
        }

        public static Task<Bitmap> DecodeStreamAsync(Stream stream)
        {
            return Task.Run(() => DecodeStream(stream));
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
    }

    public class ColorDrawable : Drawable
    {
        internal readonly Color Color;

        public ColorDrawable(Color color)
        {
            Color = color;
        }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }

        public Views.GravityFlags Gravity { get; set; }
    }

    // Shapes and layers only paint; nothing here is printed.
    public class GradientDrawable : Drawable
    {
        public void SetColor(int argb)
        {
        }

        public void SetCornerRadius(float radius)
        {
        }

        public void SetCornerRadii(float[] radii)
        {
        }

        public void SetStroke(int width, Color color)
        {
        }
    }

    public class PaintDrawable : Drawable
    {
        public PaintDrawable(Color color)
        {
        }
    }

    public class LayerDrawable : Drawable
    {
        public LayerDrawable(Drawable[] layers)
        {
        }

        public void SetLayerInset(int index, int l, int t, int r, int b)
        {
        }
    }
}
