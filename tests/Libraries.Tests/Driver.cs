using System;
using System.Windows.Forms;

static partial class Driver
{
	/// <summary>Waits, handling messages, until Done holds or five seconds pass.</summary>
	public static bool Until(Func<bool> Done)
	{
		DateTime end = DateTime.Now.AddSeconds(5);
		while (!Done() && DateTime.Now < end)
		{
			Application.DoEvents();
			System.Threading.Thread.Sleep(20);
		}
		return Done();
	}
}
