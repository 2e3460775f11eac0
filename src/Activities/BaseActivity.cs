/*
 * Shared base for the app's screens: the constructor resolves a DataHandler from the TinyIoC
 * container, and OnCreate applies portrait orientation, the theme named in settings, an
 * accent-coloured action bar, an optional window background and the home/up buttons, then sets
 * locale and title. Subclasses must set titleResourceId and useBackground before calling
 * base.OnCreate, because OnCreate reads both. A LanguageChanged subscription made in OnCreate and
 * dropped in OnDestroy reapplies locale and title while the screen lives. GoHome runs the host's
 * HomeAction and closes the screen only outside standalone mode, and ShowDisclosure and ShowError
 * give subclasses dialogs built from string resources.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;

using Edibles.Core.Handlers;

using PubSub;

using TinyIoC;

namespace Edibles.Core.Activities
{
	public class BaseActivity : Activity
	{
		/// <summary>
		/// String resource id for the action bar title; zero or less leaves the title as it is (see
		/// UpdateTitle).
		/// </summary>
		protected int titleResourceId = 0;
		protected DataHandler data;
		/// <summary>
		/// Read only inside OnCreate, so a subclass must clear it before base.OnCreate to keep the
		/// shared window background off.
		/// </summary>
		protected bool useBackground = true;

		public BaseActivity ()
		{
			// Resolved at construction so that data is ready before OnCreate reads data.Settings.
			data = TinyIoCContainer.Current.Resolve<DataHandler> ();
		}
		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			MenuInflater.Inflate (Resource.Menu.menu_standard, menu);
			return base.OnCreateOptionsMenu (menu);
		}
		public override bool OnMenuItemSelected (int featureId, IMenuItem item)
		{
			// Android's home/up id; GoHome may finish this activity, and the call still falls
			// through to the base handler.
			if (item.ItemId == Android.Resource.Id.Home) {
				GoHome ();
			}
			return base.OnMenuItemSelected (featureId, item);
		}
		protected void GoHome ()
		{
			// In standalone mode, or with no HomeAction set, nothing happens and the activity
			// stays open.
			if (!data.IsStandalone && data.HomeAction != null) {
				data.HomeAction.Invoke ();
				Finish ();
			}
		}
		
		protected override void OnCreate (Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			
			RequestedOrientation = ScreenOrientation.Portrait;

			// The style is looked up by name at runtime, so SelectedTheme.Name must match a style
			// resource in this package; GetIdentifier returns 0 for an unknown name.
			SetTheme (Resources.GetIdentifier (data.Settings.SelectedTheme.Name, "style", PackageName));

			ActionBar.SetBackgroundDrawable (new ColorDrawable (data.Settings.SelectedTheme.AccentColor));

			if (useBackground) {
				// The background is rebuilt before it is assigned, so each screen picks up the
				// current settings.
				data.UpdateWindowBackground ();

				Window.SetBackgroundDrawable (data.WindowBackground);
			}

			// The up affordance is hidden in standalone mode, where GoHome would do nothing.
			if (data.IsStandalone) {
				ActionBar.SetDisplayShowHomeEnabled (false);
				ActionBar.SetDisplayHomeAsUpEnabled (false);
				ActionBar.SetHomeButtonEnabled (false);
			} else {
				ActionBar.SetDisplayShowHomeEnabled (true);
				ActionBar.SetDisplayHomeAsUpEnabled (true);
				ActionBar.SetHomeButtonEnabled (true);
			}

			this.Subscribe<Models.Settings.LanguageChanged> (a => {
				SetLanguage ();

				UpdateTitle ();
			});

			SetLanguage ();

			UpdateTitle ();
		}

		protected override void OnDestroy ()
		{
			// Drops the subscription made in OnCreate so a destroyed activity no longer reacts to
			// language changes.
			this.Unsubscribe<Models.Settings.LanguageChanged> ();

			base.OnDestroy ();
		}


		protected override void OnStart ()
		{
			base.OnStart ();
			Google.Analytics.Tracking.EasyTracker.GetInstance (this).ActivityStart (this);
		}

		protected override void OnStop ()
		{
			base.OnStop ();
			Google.Analytics.Tracking.EasyTracker.GetInstance (this).ActivityStop (this);
		}

		protected void SetLanguage ()
		{
			Java.Util.Locale locale = new Java.Util.Locale (data.Settings.Language);
			Android.Content.Res.Configuration config = new Android.Content.Res.Configuration ();
			config.Locale = locale;

			// Setting the JVM default as well as the resource configuration makes default-locale
			// formatting follow the chosen language too.
			Java.Util.Locale.Default = locale;
			BaseContext.Resources.UpdateConfiguration (config, BaseContext.Resources.DisplayMetrics);
		}

		protected void ShowDisclosure (int titleId, int bodyId, Action closed = null, params Java.Lang.Object[] bodyArgs)
		{
			View view = LayoutInflater.Inflate (Resource.Layout.Dialog_Disclosure, null);

			view.FindViewById<TextView> (Resource.Id.dialog_disclosure_title).Text = Resources.GetString (titleId);
			// With no bodyArgs the body string is used as is; otherwise it is formatted with them.
			view.FindViewById<TextView> (Resource.Id.dialog_disclosure_body).Text = bodyArgs.Any () ? Resources.GetString (bodyId, bodyArgs) : Resources.GetString (bodyId);

			new AlertDialog.Builder (this)
				.SetView (view)
				.SetPositiveButton ("Close", (object x, DialogClickEventArgs args) => {
				var dialog = x as AlertDialog;
				dialog.Dismiss ();
				if (closed != null) {
					closed.Invoke ();
				}
			}).Show ();
		}

		protected void ShowError (int titleId, int bodyId, Action closed = null, params Java.Lang.Object[] bodyArgs)
		{
			View view = LayoutInflater.Inflate (Resource.Layout.Dialog_Error, null);

			view.FindViewById<TextView> (Resource.Id.dialog_error_title).Text = Resources.GetString (titleId);
			view.FindViewById<TextView> (Resource.Id.dialog_error_body).Text = bodyArgs.Any () ? Resources.GetString (bodyId, bodyArgs) : Resources.GetString (bodyId);

			new AlertDialog.Builder (this)
				.SetView (view)
				.SetPositiveButton ("Close", (object x, DialogClickEventArgs args) => {
				var dialog = x as AlertDialog;
				dialog.Dismiss ();
				if (closed != null) {
					closed.Invoke ();
				}
				// Unlike ShowDisclosure, closing this dialog also finishes the activity, after the
				// closed callback has run.
				Finish ();
			}).Show ();
		}

		protected void UpdateTitle ()
		{
			// Only a positive id is applied; the default 0 sets no title here.
			if (titleResourceId > 0) {
				SetTitle (titleResourceId);
			}
		}
	}

}
