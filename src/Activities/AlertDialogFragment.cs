/*
 * Shows a one-button alert: NewInstance packs the title and message into the argument Bundle, and
 * OnCreateDialog reads them back when the dialog is built.
 */
using Android.App;
using Android.OS;

namespace Edibles.Core.Activities
{
	public class AlertDialogFragment : DialogFragment
	{
		public static AlertDialogFragment NewInstance (string title, string message)
		{
			var args = new Bundle ();
			args.PutString ("title", title);
			args.PutString ("message", message);

			// Arguments, unlike fields, are kept when Android recreates the fragment.
			return new AlertDialogFragment { Arguments = args };
		}

		public override Dialog OnCreateDialog (Bundle savedInstanceState)
		{
			return new AlertDialog.Builder (Activity)
				.SetTitle (Arguments.GetString ("title"))
				.SetMessage (Arguments.GetString ("message"))
				.SetPositiveButton ("Close", (sender, args) => Dismiss ())
				.Create ();
		}
	}
}
