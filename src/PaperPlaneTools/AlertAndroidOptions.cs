/*
 * Holds Android alert options. Cancelable starts from the static DefaultCancelable as read at
 * construction.
 */
namespace PaperPlaneTools {
    public class AlertAndroidOptions {

        public bool Cancelable { get; set; }

        public AlertAndroidOptions() {
            Cancelable = DefaultCancelable;
        }

        public static bool DefaultCancelable = true;
    }
}
