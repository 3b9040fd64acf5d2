/*
 * Pairs a button title with a handler Action. Both are set only in the constructor, since their
 * setters are private.
 */
using System;

namespace PaperPlaneTools {
    public class AlertButton {
        public AlertButton(string title, Action handler) {
            Title = title;
            Handler = handler;
        }

        public string Title { get; private set; }
        public Action Handler { get; private set; }
    }
}
