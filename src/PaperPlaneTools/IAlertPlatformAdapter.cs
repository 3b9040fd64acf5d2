/*
 * Contract for a platform alert dialog: show, dismiss, a dismissal callback and forwarded named
 * events.
 */
using System;

namespace PaperPlaneTools
{
	public interface IAlertPlatformAdapter
	{
		void SetOnDismiss(Action action);
		void Show(Alert alert);
		void Dismiss();
		void HandleEvent(string name, string value);
	}
}
