/*
 * Describes a visual theme by accent color, background path, name, thumb number and XPath. Equals,
 * == and GetHashCode look only at Name, so two themes with the same name count as one in sets and
 * comparisons even if their colors or paths differ.
 */
using System;

using Android.Graphics;

namespace Edibles.Core.Models
{
    public class Theme
    {
        /// <summary>
        /// Color is the Android.Graphics type, so this model is tied to the Android platform.
        /// </summary>
        public Color AccentColor { get; set; }
        public string BackgroundPath { get; set; }
        public string Name { get; set; }
        public int Thumb { get; set; }
		public string XPath { get; set; }
		
		public override bool Equals(object obj)
        {
            Theme b = obj as Theme;
            if ((object)b == null)
                return false;

            return (b.Name == this.Name);
        }

        public static bool operator ==(Theme a, Theme b)
        {
            if (Object.ReferenceEquals(a, b))
                return true;

            if (((object)a == null) || ((object)b == null))
                return false;

            return a.Equals(b);
        }

        public static bool operator !=(Theme a, Theme b)
        {
            return !(a == b);
        }

        public override int GetHashCode()
        {
			// Name must be set, since its hash is the whole hash of the theme.
			return (this.Name).GetHashCode();
        }
    }
}
