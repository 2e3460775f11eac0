/*
 * Launcher screen that sets the app up with the application context, starts StartActivity and
 * finishes itself, so Back skips it.
 */
using Android.App;
using Android.OS;

namespace Edibles.Core.Activities
{
	[Activity(Label = "Edibles", MainLauncher = true, Theme = "@style/Theme.Splash")]
	public class SplashActivity : Activity
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			Bootstrapper.InitStandalone (ApplicationContext);

			StartActivity (typeof(StartActivity));
			Finish ();
		}
	}
}
