/*
 * Text view that sets its own text when built, choosing a footer disclosure string by the Country
 * in the settings of the DataHandler resolved from the TinyIoC container.
 */
using System;

using Android.Content;
using Android.Util;
using Android.Widget;
using Edibles.Core.Handlers;
using Edibles.Core.Models;
using TinyIoC;

namespace Edibles.Core.Views
{
	public class FooterDisclosureView : TextView
	{
        public FooterDisclosureView (Context context, IAttributeSet attrs) : base(context, attrs)
        {
            this.Initialize();
        }

        public FooterDisclosureView (Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            this.Initialize();
        }

        /// <summary>
        /// Both constructors call this, so the text is chosen whenever the view is inflated from a
        /// layout.
        /// </summary>
        void Initialize()
        {
            var handler = TinyIoCContainer.Current.Resolve<DataHandler>();
            // A country other than US or CA leaves the text as the base constructor set it.
            if (handler.Settings.Country == Countries.US)
            {
                this.Text = this.Resources.GetString(Resource.String.general_elmedex_footer_disclosure_us);
                return;
            }
            else if (handler.Settings.Country == Countries.CA)
            {
                this.Text = this.Resources.GetString(Resource.String.general_elmedex_footer_disclosure_ca);
                return;
            }
        }
	}
}
