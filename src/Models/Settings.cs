/*
 * Holds user and app preferences as settable properties: country, price type, theme, language,
 * display flags, Customers, Days, Depth and Width counts, and login state. The nested
 * LanguageChanged class carries only a new language string.
 */
namespace Edibles.Core.Models
{
    public class Settings
    {
        public Countries Country { get; set; }
		public int Customers { get; set; }
		public int Days { get; set; }
		public int Depth { get; set; }
		public bool IsIBOTraining { get; set; }
		public string Language { get; set; }
        public bool HasShownPVDisclosure { get; set; }
        public PriceTypes PriceType { get; set; }
        public Theme SelectedTheme { get; set; }
		public bool ShowPV { get; set; }
		public bool ShowRetailMarkup { get; set; }
		public int Width { get; set; }
		public bool LoginSuccessful { get; set; }

		public class LanguageChanged
		{
		    public string Language { get; set; }
		}
    }
}
