/*
 * Shows a splash form on its own background STA thread with its own message loop, and can fade it
 * in and out by stepping Opacity on a timer. Open starts the thread and, when FadingInterval is
 * not zero, the timer. Close either starts the fade-out or closes the form at once. The timer
 * handler ends a fade-out by closing the form and clearing the thread, timer and form fields.
 * SplashForm must be set before Open, and a null SplashThread is what lets Open run again.
 */
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

namespace Invisibles.Splash
{
	[
		ToolboxBitmap(typeof(TSplash), "TSplash.bmp")
	]
	public partial class TSplash : Component, System.IDisposable
	{
		internal Form FSplashForm;
		internal int FFadingInterval;
		internal float FOpacityDelta;
		/// <summary>
		/// Set by Close while fading; it turns the timer ticks from fading in to fading out.
		/// </summary>
		internal bool Closing;
		internal Thread SplashThread;
		internal System.Timers.Timer TimerFading;
		protected internal bool Disposed_;

		#region methods
		internal void TimerFadingElapsed(System.Object Sender, System.Timers.ElapsedEventArgs e)
		{
			if (!Closing)
			{
				// Example: with OpacityDelta 0.1 and FadingInterval 50, the form reaches full
				// opacity after 10 ticks, about 500 ms.
				this.FSplashForm.Opacity = System.Math.Min(1.0, this.FSplashForm.Opacity + this.FOpacityDelta);
			}
			else
			{
				this.FSplashForm.Opacity = System.Math.Max(0.0, this.FSplashForm.Opacity - this.FOpacityDelta);
				if (this.FSplashForm.Opacity <= 0.0f)
				{
					this.TimerFading.Stop();
					this.TimerFading.Elapsed -= new System.Timers.ElapsedEventHandler(this.TimerFadingElapsed);
					this.FSplashForm.Close();
					// Clearing these fields lets Open run again. FSplashForm is cleared too, so a
					// later Open needs SplashForm assigned anew.
					this.TimerFading = null;
					this.SplashThread = null;
					this.FSplashForm = null;
				}
			}
		}

		internal void ShowForm()
		{
			// Runs on SplashThread and blocks there until the form closes.
			System.Windows.Forms.Application.Run(FSplashForm);
		}
		#endregion methods

		#region properties
		[Browsable(false)]
		public Form SplashForm
		{
			get { return FSplashForm; }
			set { FSplashForm = value; }
		}

		#endregion properties

		public void Open()
		{
			if (SplashThread == null)
			{
				Closing = false;
				if (FadingInterval != 0)
					FSplashForm.Opacity = 0.0;
				else
					FSplashForm.Opacity = 1.0;
				SplashThread = new Thread(new ThreadStart(ShowForm));
				// A background thread does not keep the process alive after the main program ends.
				SplashThread.IsBackground = true;
				SplashThread.ApartmentState = ApartmentState.STA;
				SplashThread.Start();
				if (FadingInterval != 0)
				{
					TimerFading = new System.Timers.Timer();
					// Elapsed is then raised on the form's own thread, the thread that owns the
					// form.
					TimerFading.SynchronizingObject = FSplashForm;
					TimerFading.Elapsed += new System.Timers.ElapsedEventHandler(TimerFadingElapsed);
					TimerFading.Interval = FadingInterval;
					TimerFading.AutoReset = true;
					TimerFading.Start();
				}
			}
		}

		public void Close()
		{
			// A repeated Close while fading only sets the flag again; a Close before Open does
			// nothing.
			if (SplashThread != null)
				if (TimerFading != null)
					Closing = true;
				else
				{
					// The form belongs to the splash thread, so it is closed there.
					FSplashForm.Invoke(new MethodInvoker(FSplashForm.Close));
					SplashThread = null;
					FSplashForm = null;
				}
		}

		public TSplash(): this(null)
		{
		}

		public TSplash(Form SplashForm): base()
		{
			FSplashForm = SplashForm;
			FFadingInterval = 0;
			FOpacityDelta = 0.1f;
			Closing = false;
			SplashThread = null;
			TimerFading = null;
		}

		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				if (TimerFading != null)
				{
					TimerFading.Stop();
					TimerFading.Elapsed -= new System.Timers.ElapsedEventHandler(TimerFadingElapsed);
				}
				if (FSplashForm != null)
					FSplashForm.Close();
				TimerFading = null;
				SplashThread = null;
				FSplashForm = null;
				base.Dispose();
				// The flag makes every later Dispose call do nothing.
				Disposed_ = true;
			}
		}

		#region properties
		[
			Category("Behavior"), Browsable(true),
			Description("Interval for form opacity adjustement (0 means no fading)")
		]
		public int FadingInterval
		{
			get { return FFadingInterval; }
			set { FFadingInterval = value; }
		}

		[
			Category("Behavior"), Browsable(true),
			Description("Form opacity delta at every FadingInterval")
		]
		public float OpacityDelta
		{
			get { return FOpacityDelta; }
			set { FOpacityDelta = value; }
		}

		#endregion properties
	}
}
