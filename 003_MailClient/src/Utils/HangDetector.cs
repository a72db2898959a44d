/*
 * Watchdog for the UI thread: a thread-pool timer ticks every WatchDogInterval seconds, posts a
 * counter reset to the UI thread, then decrements the counter. If the resets stop arriving, the
 * counter reaches zero and raises HangDetected, and later StillHanging.
 */
using System;
using System.Threading;

namespace MailClient.Utils
{
	public class HangDetector
	{
		public event EventHandler HangDetected;

		public event EventHandler StillHanging;

		public float WatchDogInterval = 1;
		public int WatchDogInitialValue = 30;
		/// <summary>
		/// With the defaults, 30 ticks without a reset raise HangDetected and 120 raise
		/// StillHanging.
		/// </summary>
		public int StillHangingThreshold = -90;

		private int counter;
		private Timer timer;

		public HangDetector(bool start = false)
		{
			if (start)
			{
				Start();
			}
		}

		public void Start()
		{
			if (timer != null)
			{
				return;
			}
			ResetCounter();
			var onTimerInterval = (int)(WatchDogInterval * 1000);
			timer = new Timer(OnTimer, null, onTimerInterval, onTimerInterval);
		}

		public virtual void Stop()
		{
			if (timer == null)
			{
				return;
			}
			timer.Dispose();
			timer = null;
		}

		public virtual void OnHang()
		{
			if (HangDetected != null)
			{
				HangDetected(this, EventArgs.Empty);
			}
		}

		public virtual void OnStillHanging()
		{
			if (StillHanging != null)
			{
				StillHanging(this, EventArgs.Empty);
			}
		}

		private void ResetCounter()
		{
			this.counter = this.WatchDogInitialValue;
		}

		private void OnTimer(object userInfo)
		{
			PostReset();
			// The counter only falls between resets, so each event fires once per stall.
			if (--counter == 0)
			{
				OnHang();
			}
			if (counter == StillHangingThreshold)
			{
				OnStillHanging();
			}
		}

		private void PostReset()
		{
			// The reset runs only when the UI thread handles the post, so a blocked UI thread lets
			// the counter keep falling.
			Common.UI.Marshalling.SafeBeginInvoke(Common.UI.Marshalling.InvokeForm, () => ResetCounter());
		}
	}
}
