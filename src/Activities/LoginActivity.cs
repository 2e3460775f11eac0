/*
 * Shows a login form where the user types an ID and password and picks a country and then a
 * language. It posts these to a URL chosen by country and returns the outcome to the calling
 * activity in a result Intent. Choosing a country fills the language spinner and resets the
 * language to en. A click on the login button runs Login synchronously, which parses the XML reply
 * into a LoginResponse. GetLoginResult turns that into a flag and a message for the error dialog.
 * On success the result carries the flag, country and language and the activity finishes.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Java.Lang;
using Edibles.Core.Models;
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Serialization;

namespace Edibles.Core.Activities
{
    [Activity(Label = "Login", MainLauncher = false, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]   
	public class LoginActivity : BaseActivity
    {
	    private TextView userID;
		private TextView password;
	    private Spinner countryPicker;
	    private Spinner languagePicker;
        private string selectedCountry;
		private string selectedLanguage;
		private Button login_Button;
		/// <summary>
		/// Static, so one value is shared by every instance of this activity; OnBackPressed reports
		/// it and then resets it to false.
		/// </summary>
		private static bool loginSuccessful = false;
		/// <summary>
		/// Written by GetLoginResult and read by the click handler as the error dialog text; null
		/// when no response was parsed.
		/// </summary>
		string message;

	    public override bool OnCreateOptionsMenu (Android.Views.IMenu menu)
	    {
		    return true;
	    }

        public override void OnBackPressed()
        {
            var resultIntent = new Intent();
            // Back navigation still sets a result, so the caller always gets a loginSuccess extra;
            // the flag is then cleared so the next instance starts at false.
            resultIntent.PutExtra("loginSuccess", loginSuccessful);
            SetResult(Result.Ok, resultIntent);
            loginSuccessful = false;
            base.OnBackPressed();
        }

        protected override void OnCreate(Bundle bundle)
	    {
		    base.OnCreate (bundle);

            SetContentView(Resource.Layout.Activities_Login);
            userID = FindViewById<TextView>(Resource.Id.userID);
            password = FindViewById<TextView>(Resource.Id.password);
            login_Button = FindViewById<Button>(Resource.Id.btnLogin);
            // Enabled later only by ValidateLoginBtn, once both text fields have text and a
            // country and language are set.
            login_Button.Enabled = false;
            countryPicker = FindViewById<Spinner>(Resource.Id.login_country);
            languagePicker = FindViewById<Spinner>(Resource.Id.login_language);
            // Enabled by the country listener once a language list for that country is loaded.
            languagePicker.Enabled = false;
            languagePicker.ItemSelected += (sender, e) => 
            {
                // Position 0 always maps to en; position 1 depends on the country, e.g. CA gives
                // fr and US gives es. Other positions leave selectedLanguage unchanged.
                switch (e.Position) {
                case 0:
                    selectedLanguage = "en";
                    break;
                case 1:
                    selectedLanguage = selectedCountry == "CA" ? "fr" : "es";
                    break;
                }
            };


            var adapter = ArrayAdapter.CreateFromResource(this, Resource.Array.country_array, Android.Resource.Layout.SimpleSpinnerItem);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            countryPicker.Adapter = adapter;
            // Default country before the spinner's first selection event; selectedLanguage stays
            // null until then, so ValidateLoginBtn reports the entries as incomplete.
            selectedCountry = "US";

            countryPicker.ItemSelected += (sender, e) => 
            {
                ArrayAdapter languageAdapter = null;

                // Position 0 is US and 1 is CA; each case loads that country's language array into
                // the language spinner.
                switch (e.Position) {
                case 0:
                    selectedCountry = "US";
                    languageAdapter = ArrayAdapter.CreateFromResource(this, Resource.Array.us_language_array, Android.Resource.Layout.SimpleSpinnerItem);
                    break;
                case 1:
                    selectedCountry = "CA";
                    languageAdapter = ArrayAdapter.CreateFromResource(this, Resource.Array.ca_language_array, Android.Resource.Layout.SimpleSpinnerItem);
                    break;
                }
                languageAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                languagePicker.Adapter = languageAdapter;
                // A country change resets the language to en even before the language spinner
                // reports a selection.
                selectedLanguage = "en";
                languagePicker.Enabled = true;

            };

		    // Only text changes re-run validation, so a spinner change shows in the button state
		    // at the next keystroke.
		    userID.TextChanged += delegate { ValidateLoginBtn ();};
		    password.TextChanged += delegate {ValidateLoginBtn ();};

		    login_Button.Click += delegate {
				LoginResponse lr = null;
				try {
					// The request runs synchronously inside the click handler; on a WebException
					// it is logged and lr stays null, which GetLoginResult treats as a failed
					// login.
					lr = Login(GetBaseLoginURL (selectedCountry), GetPostData(userID.Text, password.Text, selectedLanguage));
				} catch (WebException e) {
					Console.Out.WriteLine("Error fetching data: {0}", e.Message);
				}
			    loginSuccessful = GetLoginResult (lr);
                var resultIntent = new Intent();

                resultIntent.PutExtra("loginSuccess", loginSuccessful);
                resultIntent.PutExtra("loginCountry", selectedCountry);
                resultIntent.PutExtra("loginLanguage", selectedLanguage);

                // On failure the activity stays open and the dialog shows message, which is null
                // when no response was parsed.
                if (!loginSuccessful)
                {
                    DialogFragment newFragment = AlertDialogFragment.NewInstance(Resources.GetString(Resource.String.alert_login_error_title), message);
                    var fragmentTrans = FragmentManager.BeginTransaction();
                    newFragment.Show(fragmentTrans, "dialog");
                }
                else 
                {
                    SetResult(Result.Ok, resultIntent);
                    Finish();
                }
			};
	    }

        private void ValidateLoginBtn()
        {
            // Whitespace-only text counts as entered here, although GetPostData trims it before
            // sending.
            bool allEntriesEntered = userID.Text.Length > 0 && password.Text.Length > 0 && selectedCountry != null && selectedLanguage != null;

            if (allEntriesEntered)
            {
                login_Button.Enabled = true;
            }
            else
            {
                login_Button.Enabled = false;
            }
        }

		/// <summary>
		/// Gets the base login URL for the given country.
		/// </summary>
		/// <returns>The base login URL.</returns>
		private string GetBaseLoginURL(string country)
		{
			// The US URL is the default, so any country other than CA, null included, resolves to
			// it.
			string baseLoginURL = Resources.GetString(Resource.String.us_URL);

			switch (country)
			{
			case "US":
				baseLoginURL = Resources.GetString(Resource.String.us_URL);
				break;
			case "CA":
				baseLoginURL = Resources.GetString(Resource.String.ca_URL);
				break;
			}
			return baseLoginURL;
		}


		/// <summary>
		/// Gets the post data for the login
		/// </summary>
		/// <returns>The post data.</returns>
		/// <param name="userID">User identifier.</param>
		/// <param name="password">Password.</param> 
		/// <param name="language">Language.</param>
		private string GetPostData(string userID, string password, string language) 
		{
			// Builds a string that starts with '?' and is sent as the request body; the language
			// is upper-cased (en becomes EN), and the user ID and password are trimmed and then
			// percent-escaped.
			string postData = "?AppName=" + Resources.GetString(Resource.String.login_parm_app_name) +
				"&IsoLanguageCode=" + language.ToUpper() + 
				"&Username=" + Uri.EscapeDataString(userID.Trim()) + 
				"&Password=" + Uri.EscapeDataString(password.Trim()) +
				"&Version=" + Resources.GetString(Resource.String.login_parm_version);

			return postData;
		} 

		/// <summary>
		/// Login the the specified baseLoginURL and postData.
		/// </summary>
		/// <returns>The login.</returns>
		/// <param name="baseLoginURL">Base login URL.</param>
		/// <param name="postData">Post data.</param>
		private LoginResponse Login(string baseLoginURL, string postData) 
		{ 
			LoginResponse loginResponseObj = null;
			// A new CookieContainer on each call, so no cookies carry over between login attempts.
			var cookies = new CookieContainer();
			var httpWebRequest = (HttpWebRequest) WebRequest.Create(baseLoginURL);
			httpWebRequest.ContentType = "application/x-www-form-urlencoded";
			httpWebRequest.ContentLength = postData.Length;
			httpWebRequest.Method = "POST";
			httpWebRequest.CookieContainer = cookies;

			//Send content as byte data
			byte[] buffer = new ASCIIEncoding().GetBytes(postData);
			using (Stream stream = httpWebRequest.GetRequestStream())
				stream.Write(buffer, 0, buffer.Length);

			// A non-OK status is only logged; the body is still read and parsed.
			using (var response = httpWebRequest.GetResponse() as HttpWebResponse) {
				if (response.StatusCode != HttpStatusCode.OK)
					Console.Out.WriteLine("Error fetching data. Server returned status code: {0}", response.StatusCode);
					
				using (var reader = new StreamReader(response.GetResponseStream())) {
					var contents = reader.ReadToEnd();
					// An empty or whitespace-only body leaves loginResponseObj null.
					if(string.IsNullOrWhiteSpace(contents)) {
						Console.Out.WriteLine("Response contained empty body...");
					} else {
						System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
						// With no resolver, external references in the XML are not fetched while
						// the document loads.
						xmlDoc.XmlResolver = null;
						xmlDoc.LoadXml(contents);

						// Takes the first LoginResponse element anywhere in the document, so the
						// reply may wrap it in other elements; only that node goes to the
						// serializer.
						System.Xml.XmlNode node = xmlDoc.SelectSingleNode("//LoginResponse");

						using (System.Xml.XmlNodeReader nodeReader = new System.Xml.XmlNodeReader(node))
						{	
							XmlSerializer ser = new XmlSerializer(typeof(LoginResponse));
							loginResponseObj = (LoginResponse)ser.Deserialize(nodeReader);
							nodeReader.Close();
						}
					}

					reader.Close ();
				}
			}
			return loginResponseObj;
		} 

		/// <summary>
		/// Determines if login is successful or not
		/// </summary>
		/// <returns>The login result.</returns>
		/// <param name="loginResponse">Login response.</param>
		private bool GetLoginResult(LoginResponse loginResponse)
		{
			// Starts false with message cleared, so a null response returns false and no message.
			bool result = false;
			message = null;

			if (loginResponse == null)
				return result;

			// Convert.ToBoolean accepts true or false in any letter case, and a null Result counts
			// as false. Success also needs BusinessNatureType to equal BusinessOwner, ignoring
			// case. A true Result with any other type fails with the fixed message below.
			if (Convert.ToBoolean(loginResponse.Result)) 
			{
				if (string.Equals(loginResponse.BusinessNatureType, "BusinessOwner", StringComparison.OrdinalIgnoreCase)) 
				{
					result = true;
				} 
				else 
				{
					message = " Unfortunately there was an error logging in. Please use the correct Elmedex IBO User Id/Password and try again !!!";
				}
			}
			else
			{
				// When Result is false, the server's FriendlyMessage becomes the dialog text.
				message = loginResponse.MessageInformation.Message.FriendlyMessage;
			}

			return result;
		}
    }
}
