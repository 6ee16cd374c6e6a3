/*
 * Provides typed app-wide events. Each concrete signal class passes itself as TSIGNAL, so each one
 * gets its own static _instance, which instance creates on first access. Listeners are kept in a
 * multicast delegate. Dispatch calls them in the order they were added and does nothing when there
 * are none. The four subclasses at the end declare the focus, pause, quit and network-change
 * signals.
 */
using System;

namespace LorvoTix.Shadow
{
	/// <summary>
	/// App-wide signal without a payload, one singleton per signal type.
	/// </summary>
	public class Signaller<TSIGNAL> where TSIGNAL : Signaller<TSIGNAL>, new()
	{
		private static TSIGNAL _instance;
		private Action _listeners;

		public static TSIGNAL instance
		{
			get { return Instantiate(); }
		}

		public static TSIGNAL Instantiate()
		{
			if (_instance == null) _instance = new TSIGNAL();
			return _instance;
		}

		public void AddListener(Action listener) { _listeners += listener; }
		/// <summary>
		/// Removing a listener that was never added leaves the delegate unchanged.
		/// </summary>
		public void RemoveListener(Action listener) { _listeners -= listener; }
		public void Dispatch() { if (_listeners != null) _listeners(); }
	}

	/// <summary>
	/// App-wide signal with one payload, one singleton per signal type.
	/// </summary>
	public class Signaller<TSIGNAL, TARG> where TSIGNAL : Signaller<TSIGNAL, TARG>, new()
	{
		private static TSIGNAL _instance;
		private Action<TARG> _listeners;

		public static TSIGNAL instance
		{
			get { return Instantiate(); }
		}

		public static TSIGNAL Instantiate()
		{
			if (_instance == null) _instance = new TSIGNAL();
			return _instance;
		}

		public void AddListener(Action<TARG> listener) { _listeners += listener; }
		public void RemoveListener(Action<TARG> listener) { _listeners -= listener; }
		public void Dispatch(TARG arg) { if (_listeners != null) _listeners(arg); }
	}

	public class Signaller_ApplicationFocus : Signaller<Signaller_ApplicationFocus, bool> { }
	public class Signaller_ApplicationPause : Signaller<Signaller_ApplicationPause, bool> { }
	public class Signaller_ApplicationQuit : Signaller<Signaller_ApplicationQuit> { }
	public class Signaller_NetworkChange : Signaller<Signaller_NetworkChange, bool> { }
}
