/*
 * Registers a loaded DataHandler as the shared TinyIoC instance, either standalone or with a home
 * action supplied by the host. It also switches themes and opens a bundled PDF in an external
 * viewer.
 */
using System;
using System.Linq;
using Android.Content;
using Edibles.Core.Handlers;
using Java.IO;
using Edibles.Core.Models;
using Java.Util;
using Android.Graphics;

namespace Edibles.Core
{
    public static class Bootstrapper
    {
        public static void InitStandalone(Context context)
        {
            DataHandler handler = new DataHandler(context, true);
            handler.Load();

            // Register what we need
            TinyIoC.TinyIoCContainer.Current.Register(handler);
        }

        public static void InitWWG(Context context, Action homeAction)
        {
            DataHandler handler = new DataHandler(context, false);
            handler.Load();

            handler.HomeAction = homeAction;

            // Register what we need
            TinyIoC.TinyIoCContainer.Current.Register(handler);
        }

        public static void ChangeTheme(string themeColorName)
        {
            DataHandler data = TinyIoC.TinyIoCContainer.Current.Resolve<DataHandler>();
            // Uses the first theme whose name ends with themeColorName; First throws if no theme
            // matches.
            Theme foundTheme = data.Themes.First(a => a.Name.EndsWith(themeColorName));

            data.ChangeTheme(foundTheme);
        }

		public static void ShowDocument (Context context, string language)
		{
			try
			{
				var filename = "SwitchShareDuplicate.pdf";

				// Any language other than en, in any letter case, gets a suffixed file, so "FR"
				// gives SwitchShareDuplicate-fr.pdf.
				if (language.ToLower () != "en") { 

					filename = "SwitchShareDuplicate-" + language.ToLower () + ".pdf";
				}
				

				var file = new File(context.FilesDir, filename);

				using (var source = context.Assets.Open(file.Name))
				using (var destination = context.OpenFileOutput(file.Name, FileCreationMode.WorldReadable))
					source.CopyTo(destination);

				var fileUri = Android.Net.Uri.Parse("file://" + context.FilesDir + "/" + file.Name);
				
				var intent = new Intent (Intent.ActionView);
				intent.SetDataAndType(fileUri, "application/pdf");
				intent.SetFlags(ActivityFlags.ClearTop);
				    
				context.StartActivity(intent);
				
			}
			catch (ActivityNotFoundException)
			{
				// Reached when no installed app handles application/pdf. Any other failure, such
				// as a missing asset, falls to the generic message below.
				Android.Widget.Toast.MakeText(context, "No application available to display PDF", Android.Widget.ToastLength.Long).Show();
			}
			catch (Exception)
			{
				Android.Widget.Toast.MakeText (context, "Unable to load PDF file", Android.Widget.ToastLength.Long).Show();
			}
		}
    }
}
