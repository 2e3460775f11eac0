// Stand-in for Google Analytics' EasyTracker, written for this app: a no-op (nothing is tracked or sent).
using Android.App;
using Android.Content;

namespace Google.Analytics.Tracking
{
    public class EasyTracker
    {
        static readonly EasyTracker instance = new EasyTracker();

        public static EasyTracker GetInstance(Context context)
        {
            return instance;
        }

        public void ActivityStart(Activity activity)
        {
        }

        public void ActivityStop(Activity activity)
        {
        }
    }
}
