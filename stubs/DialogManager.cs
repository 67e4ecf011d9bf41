// Stand-in for the native dialog plugin: prints the question with its labels and keeps the
// callback until the user's answer (typed into the example as `dialog yes|no`) arrives by Answer.
using System;

namespace Valratra.ThirdParties.UI {
    public class DialogManager {
        private static DialogManager instance;

        public static DialogManager Instance {
            get {
                if (instance == null) {
                    instance = new DialogManager();
                }
                return instance;
            }
        }

        private string decideLabel = "yes";
        private string cancelLabel = "no";
        private Action<bool> openCallback;

        // The select dialog has no close button, so the close label is not shown.
        public void SetLabel(string decide, string cancel, string close) {
            decideLabel = decide;
            cancelLabel = cancel;
        }

        public void ShowSelectDialog(string message, Action<bool> callback) {
            openCallback = callback;
            Console.WriteLine("[Dialog] " + message + " [" + decideLabel + "] [" + cancelLabel + "]");
        }

        // Hands the answer to the open dialog; false when no dialog is open.
        public bool Answer(bool yes) {
            if (openCallback == null) {
                return false;
            }
            Action<bool> callback = openCallback;
            openCallback = null;
            callback(yes);
            return true;
        }
    }
}
