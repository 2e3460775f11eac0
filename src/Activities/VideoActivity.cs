/*
 * Plays the first video of a playlist chosen from the user's country, language and the
 * ShowWiaVideo flag. OnCreate picks a title, gets a playlist id from GetPlaylistID, and then
 * GetVideoURL fetches that playlist from the Brightcove library API and returns the FLVURL of its
 * first video. If a URL comes back, it goes to the VideoView with a media controller and playback
 * starts; otherwise an error is shown. Rotation is handled in place, and the action bar is hidden
 * in landscape.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using Edibles.Core.Models;
using Newtonsoft.Json;
using Android.Content.Res;

namespace Edibles.Core.Activities
{
    /// <summary>
    /// Because Orientation and ScreenSize are listed, Android does not recreate the activity on
    /// rotation; OnConfigurationChanged runs instead, so OnCreate and the fetch are not repeated.
    /// </summary>
    [Android.App.Activity(Label = "The Video", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class VideoActivity : BaseActivity
    {

        /// <summary>
        /// Returns true without calling the base implementation and without adding any items.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

		protected override void OnCreate(Bundle bundle)
        {
			if (data.ShowWiaVideo) {
				titleResourceId = Resource.String.title_wia_video;
			}
			else {
				titleResourceId = Resource.String.title_video;	    
			}


			base.OnCreate(bundle);

			SetContentView(Resource.Layout.Activities_Video);
			RequestedOrientation = ScreenOrientation.Sensor;

			VideoView view = FindViewById<VideoView> (Resource.Id.activities_video_view);


			string brightcove_token = Resources.GetString (Resource.String.general_brightcove_token);
			string video_URL = null;
			// The fetch runs inline. Only WebException and JsonException are caught here, and
			// either one leaves video_URL null and leads to the error below; any other exception
			// escapes OnCreate.
			try {
				video_URL = GetVideoURL (GetPlaylistID(), brightcove_token);
			} catch (Exception e) when (e is WebException || e is JsonException) {
				Console.Out.WriteLine ("Error fetching data: {0}", e.Message);
			}

			if (video_URL != null) {
                
				view.SetVideoURI (Android.Net.Uri.Parse (video_URL));

				var mediaController = new MediaController (this);
				// The controller is anchored to the activity's root content frame.
				mediaController.SetAnchorView (FindViewById<FrameLayout> (Android.Resource.Id.Content));
				view.SetMediaController (mediaController);

				// The busy indicator stays visible until the video reports that it is prepared.
				view.Prepared += (se, ea) => {
					FindViewById(Resource.Id.activities_video_busy).Visibility = ViewStates.Gone;
				};

				view.RequestFocus ();
				view.Start ();
			
				// Returning here skips the error dialog, so the dialog is reached only when no URL
				// was obtained.
				return;
			}

			ShowError (Resource.String.error_videoTitle, Resource.String.error_videoBody);



        }


		public override void OnConfigurationChanged (Configuration newConfig)
		{
			base.OnConfigurationChanged (newConfig);

			// Checks the orientation of the screen
			if (newConfig.Orientation == Android.Content.Res.Orientation.Landscape) {
				// Landscape hides the action bar, and any other orientation shows it again.
				ActionBar.Hide();

			} else {
				ActionBar.Show();
			}
		}


		/// <summary>
		/// Returns null when the body is empty or the playlist has no videos. A non-OK status is
		/// only logged, and the body is still read and parsed.
		/// </summary>
		private string GetVideoURL(string videoID, string token) {
			string urlDisplay = null;

			WebRequest request = WebRequest.Create (string.Format("http://api.brightcove.com/services/library?command=find_playlist_by_id&playlist_id={0}&playlist_fields=id%2Cname%2Cvideos&video_fields=id%2Cname%2CFLVURL&media_delivery=http&token={1}", videoID, token));
			request.ContentType = "application/json";
			request.Method = "GET";

			using (HttpWebResponse response = request.GetResponse () as HttpWebResponse) {
				if (response.StatusCode != HttpStatusCode.OK)
					Console.Out.WriteLine ("Error fetching data. Server returned status code: {0}", response.StatusCode);
				using (StreamReader reader = new StreamReader (response.GetResponseStream ())) {
					var content = reader.ReadToEnd ();
					if (string.IsNullOrWhiteSpace (content)) {
						Console.Out.WriteLine ("Response contained empty body...");
					} else {
						var result = JsonConvert.DeserializeObject<BrightCovePlayListResponse>(content);

						if (result.Videos != null && result.Videos.Any ()) {
							urlDisplay = result.Videos.First ().FLVURL;
						} 
					}

					return urlDisplay;
				}
			}
		}

		/// <summary>
		/// Starts from usen_brightcove_playlistID, which stays the result for any country other
		/// than US or CA. For US or CA, ShowWiaVideo selects the wia variant, and a
		/// case-insensitive language match can switch it. For example, CA with ShowWiaVideo set and
		/// language "fr" ends at cafr_wia_brightcove_playlistID.
		/// </summary>
		private string GetPlaylistID()
		{            
			string playlistID = Resources.GetString (Resource.String.usen_brightcove_playlistID);

			if (data.Settings.Country == Countries.US) {
				playlistID = Resources.GetString (Resource.String.usen_brightcove_playlistID);

				if (data.ShowWiaVideo) {
					playlistID = Resources.GetString (Resource.String.usen_wia_brightcove_playlistID);

					if (data.Settings.Language.ToUpper() == "ES") {
						playlistID = Resources.GetString (Resource.String.uses_wia_brightcove_playlistID);
					}
				}
				else { 
					playlistID = Resources.GetString (Resource.String.usen_brightcove_playlistID);

					if (data.Settings.Language.ToUpper() == "ES") {
						playlistID = Resources.GetString (Resource.String.uses_brightcove_playlistID);
					}
				}

			}
			else if (data.Settings.Country == Countries.CA) {

				playlistID = Resources.GetString (Resource.String.caen_brightcove_playlistID);	

				if (data.ShowWiaVideo) {
					playlistID = Resources.GetString (Resource.String.caen_wia_brightcove_playlistID);

					if (data.Settings.Language.ToUpper() == "FR") {
						playlistID = Resources.GetString (Resource.String.cafr_wia_brightcove_playlistID);
					}
				}
				else { 
					playlistID = Resources.GetString (Resource.String.caen_brightcove_playlistID);

					if (data.Settings.Language.ToUpper() == "FR") {
						playlistID = Resources.GetString (Resource.String.cafr_brightcove_playlistID);
					}
				}													
			}

			return playlistID;
		}
    }
}
