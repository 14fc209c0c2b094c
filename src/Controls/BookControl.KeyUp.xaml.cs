/*
 * Handles key releases on the book view. After guard checks it resets hold state, clears
 * straight-line ink mode when Shift is released and handles Ctrl+plus. It then maps the arrow,
 * Home, End, Page Up and Page Down keys to a page direction on df45324654rdfgddfgd and stamps
 * RecentMouseTick. Once no navigation key is still held, it starts UpdateImageFirstTimer, whose
 * tick handler continues the work. The handler shares HoldDownCount, RecentMouseTick,
 * TimerEntryCounter and GcCounter with the rest of the control.
 */
using Microsoft.Win32;
using SyleVia.BookData;
using SyleVia.Zoom;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Threading;

namespace SyleVia.Controls
{
	public partial class BookControl : UserControl, IDisposable
	{
		private void BookControl_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
		{
			// When the collection holds more than 400 items, the release is marked handled and
			// dropped before any other check runs, so no state is reset.
			if (igosooerweoowg.Count > 400)
			{
				e.Handled = true;
				return;
			}
			if (ew4r324dsfsd == null)
				return;
			// This reset happens before the TextBox check, so releasing a key while typing in a
			// text box still clears the hold count.
			HoldDownCount = 0;

			if (e.OriginalSource is TextBox)
				return;

			if (ew4r324dsfsd == null
				|| ew4r324dsfsd.gfhgf5645654fghgf == null
				|| ew4r324dsfsd.dgf43543fdgfdf
				|| !ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
				return;
			if (e.Key == System.Windows.Input.Key.LeftShift
				|| e.Key == System.Windows.Input.Key.RightShift)
			{
				StraightLineInkCanvas.IsShiftKeyPressed = false;
            }

			HideDigitPopup();
			// The comparison is inclusive: a zoom rate of exactly 150 makes the call, and 149.9
			// does not.
			if (myZoom.ZmRate >= 150d)
				udppeloowoowemj(ew4r324dsfsd.dfg43dfg4534dfg);


			// The same call is made again at the end of the handler, after the navigation and
			// timer steps.
			ew4r324dsfsd.asfdsajiu32488dsfjij3i4j238udsfu32423df();

			if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl))
			{
				if (e.Key == Key.OemPlus || e.Key == Key.Add)
				{
					// This repeats the guard already passed above, so it holds whenever Ctrl and
					// plus are released together.
					if (ew4r324dsfsd != null 
						&& ew4r324dsfsd.gfhgf5645654fghgf != null 
						&& !ew4r324dsfsd.dgf43543fdgfdf
						&& ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
						pjkdiiwiisklllllo(ew4r324dsfsd.dfg43dfg4534dfg);
				}
			}

            // Ticks are read once, so whichever navigation branch runs stores the same instant in
            // RecentMouseTick.
            DateTime now = System.DateTime.Now;
			long t10 = now.Ticks;
            // Each navigation branch only records a direction and does not turn the page. Home,
            // Right, Down and Next give IncreasePageNum, while End, Left, Up and Prior give
            // DecreasePageNum.
            if (e.Key == Key.Home)
			{
				if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343)
					svserwemnooqwomnsfew();
                RecentMouseTick = t10;
				df45324654rdfgddfgd.direction = Direction.IncreasePageNum;
				e.Handled = true;
			}
			else if (e.Key == Key.End)
			{
				if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343)
					svserwemnooqwomnsfew();
                RecentMouseTick = t10;
                df45324654rdfgddfgd.direction = Direction.DecreasePageNum;
				e.Handled = true;
			}
			else if (e.Key == Key.Left)
			{
				if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343)
					svserwemnooqwomnsfew();
                RecentMouseTick = t10;
                df45324654rdfgddfgd.direction = Direction.DecreasePageNum;
				e.Handled = true;
			}
			else if (e.Key == Key.Right)
			{
				if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343)
					svserwemnooqwomnsfew();
                RecentMouseTick = t10;
                df45324654rdfgddfgd.direction = Direction.IncreasePageNum;
				e.Handled = true;
			}
			else if (e.Key == Key.Up)
			{
				if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343)
					svserwemnooqwomnsfew();
                RecentMouseTick = t10;
                df45324654rdfgddfgd.direction = Direction.DecreasePageNum;
				e.Handled = true;
			}
			else if (e.Key == Key.Down)
			{
				if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343)
					svserwemnooqwomnsfew();
                RecentMouseTick = t10;
                df45324654rdfgddfgd.direction = Direction.IncreasePageNum;
				e.Handled = true;
			}
			else if (e.Key == Key.Prior)
			{
				if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343)
					svserwemnooqwomnsfew();
                RecentMouseTick = t10;
                df45324654rdfgddfgd.direction = Direction.DecreasePageNum;
				e.Handled = true;
			}
			else if (e.Key == Key.Next)
			{
				if (ew4r324dsfsd != null && ew4r324dsfsd.dfg435fgddfg45754dfg343)
					svserwemnooqwomnsfew();
                RecentMouseTick = t10;
                df45324654rdfgddfgd.direction = Direction.IncreasePageNum;
				e.Handled = true;
			}


			// If any arrow or page key is still held, the timer is not started, so holding several
			// keys postpones it until the last one is released.
			if (this.IsVisible && ew4r324dsfsd != null && ew4r324dsfsd.gfhgf5645654fghgf != null
				&& !System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Up)
				&& !System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Down)
				&& !System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Left)
				&& !System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Right)
				&& !System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Next)
				&& !System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.Prior)
				&& ew4r324dsfsd.dfgd43vcbv65435fg34)
			{
				// The timer is created and its Tick handler attached only once, so later releases
				// add no duplicate handler. A timer that is already running is not restarted, so
				// its interval does not reset.
				if (UpdateImageFirstTimer == null || !UpdateImageFirstTimer.IsEnabled)
				{
					if (UpdateImageFirstTimer == null)
					{
						UpdateImageFirstTimer = new DispatcherTimer();
						UpdateImageFirstTimer.Interval = TimeSpan.FromSeconds(TimerDuration);
						UpdateImageFirstTimer.Tick += UpdateImageFirstTimer_Tick;
					}
					try
					{
						if (UpdateImageFirstTimer != null && !UpdateImageFirstTimer.IsEnabled)
						{
							// TimerEntryCounter is cleared before each fresh start, so the tick
							// handler counts its ticks from zero.
							TimerEntryCounter = 0;
							UpdateImageFirstTimer.IsEnabled = true;
							UpdateImageFirstTimer.Start();
						}
					}
					catch
					{
					}
				}
			}

			if (ew4r324dsfsd != null)
				ew4r324dsfsd.asfdsajiu32488dsfjij3i4j238udsfu32423df();

			// The counter alternates between 0 and 1, so the call runs on every second release
			// that reaches this point.
			if (GcCounter > 0)
			{
				jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdafsoijk34io3o0i909dfgijk34();
				GcCounter = 0;
			}
			else
				GcCounter++;
		}
	}
}
