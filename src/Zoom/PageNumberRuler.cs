/*
 * A thin WPF control that waits for the pointer to rest near the right edge of its enclosing
 * FullScreen, then attaches a PageNumberRulerAdorner to its adorner layer. On load it finds the
 * FullScreen ancestor and hooks mouse enter and leave, plus the parent's size and load events.
 * Entering starts a 10 ms DispatcherTimer whose ticks count up waitNum. Either the timer reaching
 * 18 ticks or a preview mouse move after at least 5 ticks can create the adorner, if the book has
 * five or more pages and the cursor is in the right margin. Detach removes the adorner and timer,
 * and CleanIt also unhooks the handlers and drops the FullScreen reference.
 */
namespace SyleVia.Zoom {
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Threading;
	public class PageNumberRuler : Control {
		static PageNumberRuler() {
			// The default height for this control type is 16 units unless a Height is set on the
			// instance.
			HeightProperty.OverrideMetadata(typeof(PageNumberRuler), new FrameworkPropertyMetadata((double)16));
		}


		private AdornerLayer adornerLayer = null;
		private PageNumberRulerAdorner adorner = null;
		/// <summary>
		/// Filled in Ruler_Loaded from the visual tree; while it is null, the mouse-move and render
		/// code return early.
		/// </summary>
		public FullScreen myFullScreen = null;
		readonly private Pen p = new Pen(Brushes.Black, 0.7);
		readonly private Pen ThinPen = new Pen(Brushes.Black, 0.35);
		readonly private Pen BorderPen = new Pen(Brushes.Black, 0.5);
		readonly private Pen ChipPen = new Pen(Brushes.Black, 0.7);
		/// <summary>
		/// Both counts are refreshed from LoadedBook just before each attempt to show the adorner.
		/// </summary>
		public Int32 TotalBookPageNum = 1;
		public Int32 SelectedPageNum = 1;
		/// <summary>
		/// Stops the FullScreen events from being subscribed a second time when Loaded fires more
		/// than once.
		/// </summary>
		private Boolean isSetup = false;
		private DispatcherTimer timer;
		/// <summary>
		/// Counts timer ticks since the hover began; at 10 ms per tick, 18 ticks is about 180 ms.
		/// </summary>
		private Int32 waitNum = 0;

		public PageNumberRuler() {
			Loaded += Ruler_Loaded;
            this.PreviewMouseMove += PageNumberRuler_PreviewMouseMove;
		}

        public void CleanIt() {
			Loaded -= Ruler_Loaded;
			this.PreviewMouseMove -= PageNumberRuler_PreviewMouseMove;
			this.MouseEnter -= PageNumberRuler_MouseEnter;
			this.MouseLeave -= PageNumberRuler_MouseLeave;

            if (this.timer != null) {
                this.timer.Stop();
                this.timer.Tick -= this.timer_Tick;
				this.timer = null;
			}
            Detach();

            if (myFullScreen != null) {
                this.isSetup = true;
                this.myFullScreen.SizeChanged -= this.FullScreen_SizeChanged;
                this.myFullScreen.Loaded -= this.FullScreen_Loaded;
				this.myFullScreen = null;
			}
		}
        private void PageNumberRuler_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e) {
            if (this.IsMouseOver && Window.GetWindow(this).IsActive == true) {
                if (this.myFullScreen == null) {
                    return;
                }
                if (this.myFullScreen != null && this.myFullScreen.LoadedBook != null) {
                    TotalBookPageNum = myFullScreen.LoadedBook.dfg435dfg345dfg43;
                    SelectedPageNum = myFullScreen.LoadedBook.dfg43dfg4534dfg;
                }
                if (myFullScreen != null && myFullScreen.LoadedBook != null && myFullScreen.LoadedBook.gfhgf5645654fghgf == null)
                    return;
                // Books with fewer than five pages never get the adorner.
                if (TotalBookPageNum < 5)
                    return;
                // The Win32 screen cursor position is converted into this control's coordinates
                // and must be within 26 units of the FullScreen's right edge; with a width of
                // 1000, X must be at least 974.
                if (this.PointFromScreen(SyleVia.Utilities.Utilities.Win32GetCursorPos()).X < this.myFullScreen.ActualWidth - 26) {
                    return;
                }
                // A mouse move only shows the adorner after about 50 ms of hovering; after
                // MouseLeave the count is back at zero.
                if (waitNum < 5) {
                    return;
                }
                this.waitNum = 0;
                this.adornerLayer = AdornerLayer.GetAdornerLayer(this);
                // The null check on the cached adorner keeps a second one from being added while
                // one is already attached.
                if (this.adornerLayer != null && adorner == null) {
                    adorner = new PageNumberRulerAdorner(this, this.adornerLayer);
                    if (adorner != null)
                        this.adornerLayer.Add(adorner);
                }
            }
        }
		#region creating adorner
		/// <summary>
		/// Removes every PageNumberRulerAdorner on this element, not just the cached one, then
		/// clears the cached layer, adorner and timer so the next hover can build them again.
		/// </summary>
		public void Detach() {
            if (this.adornerLayer != null) {
                Adorner[] ads = this.adornerLayer.GetAdorners(this);
				if (ads != null) {
					foreach (Adorner ad in ads) {
						if (ad is PageNumberRulerAdorner)
							this.adornerLayer.Remove(ad);
					}
				}
                this.adornerLayer = null;
            }
            this.adorner = null;
            if (this.timer != null) {
                this.timer.Tick -= this.timer_Tick;
                this.timer.Stop();
                this.timer = null;
            }
        }

		private void Ruler_Loaded(object sender, RoutedEventArgs e) {
			this.myFullScreen = this.FindParentControl<FullScreen>(this);
			this.MouseEnter += this.PageNumberRuler_MouseEnter;
			this.MouseLeave += this.PageNumberRuler_MouseLeave;

            if (!this.isSetup && this.myFullScreen != null) {
                this.isSetup = true;
                this.myFullScreen.SizeChanged += this.FullScreen_SizeChanged;
                this.myFullScreen.Loaded += this.FullScreen_Loaded;
			}
		}
		private void PageNumberRuler_MouseLeave(object sender, MouseEventArgs e) {
            if (timer == null)
                return;
            // Nulling the field means any tick that is still pending sees no timer and resets
            // itself.
            this.timer.IsEnabled = false;
            this.timer = null;
            this.waitNum = 0;
        }
        private void PageNumberRuler_MouseEnter(object sender, MouseEventArgs e) {
            if (!this.IsMouseOver) {
                return;
            }
            // The timer restarts only when there is none, when it is stopped, or when no ticks
            // have been counted yet.
            if (this.timer == null || ((this.timer.IsEnabled == false) || this.waitNum == 0)) {
                if (this.timer == null) {
                    this.timer = new DispatcherTimer();
                }
                this.timer.Interval = TimeSpan.FromMilliseconds(10);
                this.timer.Tick += new EventHandler(this.timer_Tick);
                this.waitNum = 0;
                this.timer.Start();
            }
        }
        private void timer_Tick(object sender, EventArgs e) {
            if (this.timer == null || this.timer.IsEnabled == false) {
                if (this.timer != null)
                    this.timer.Stop();
                this.waitNum = 0;
                this.timer = null;
                return;
            }
            if (this.waitNum >= 200) {
                this.timer.Stop();
                this.waitNum = 0;
                this.timer = null;
                return;
            }
            // After 18 ticks the timer is discarded whatever the outcome, so showing the adorner
            // later needs a new mouse enter or enough mouse moves.
            if (this.waitNum >= 18) {
                this.timer.Stop();
                this.waitNum = 0;
                this.timer = null;

                if (myFullScreen != null && myFullScreen.LoadedBook != null) {
                    TotalBookPageNum = myFullScreen.LoadedBook.dfg435dfg345dfg43;
                    SelectedPageNum = myFullScreen.LoadedBook.dfg43dfg4534dfg;
                }
                if (myFullScreen != null && myFullScreen.LoadedBook != null && myFullScreen.LoadedBook.gfhgf5645654fghgf == null)
                    return;
                if (TotalBookPageNum < 5)
                    return;
                // The margin here is 36 units, wider than the 26 units the mouse-move path uses.
                if (this.PointFromScreen(SyleVia.Utilities.Utilities.Win32GetCursorPos()).X < this.myFullScreen.ActualWidth-36) {
                    return;
                }
                if (this.IsMouseOver) {
                    this.adornerLayer = AdornerLayer.GetAdornerLayer(this);
                    if (this.adornerLayer != null && adorner == null) {
                        adorner = new PageNumberRulerAdorner(this, this.adornerLayer);
                        if (adorner != null)
                            this.adornerLayer.Add(adorner);
                    }
                }
                return;
            } else if (this.timer.IsEnabled)
                this.waitNum++;
        }
        /// <summary>
        /// Walks up the visual tree from the parent of outerDepObj and returns the nearest ancestor
        /// of type T, or null; outerDepObj itself is never tested.
        /// </summary>
        public T FindParentControl<T>(DependencyObject outerDepObj) where T : DependencyObject {
			DependencyObject dObjParent = VisualTreeHelper.GetParent(outerDepObj);

            if (dObjParent == null) {
                return null;
            }
            if (dObjParent is T)
                return dObjParent as T;
            while ((dObjParent = VisualTreeHelper.GetParent(dObjParent)) != null) {
                if (dObjParent is T)
                    return dObjParent as T;
            }
			return null;
		}

        private void FullScreen_Loaded(object sender, RoutedEventArgs e) {
			updateRulers();
		}

		private void FullScreen_SizeChanged(object sender, SizeChangedEventArgs e) {
			updateRulers();
		}

		private void updateRulers() {
			// Layout passes that report a zero size are skipped, so no redraw is requested before
			// the parent has real dimensions.
			if (myFullScreen.ActualHeight <= 0 || myFullScreen.ActualWidth <= 0)
				return;
			InvalidateVisual();
		}
        #endregion

        protected override void OnRender(DrawingContext drawingContext) {
            base.OnRender(drawingContext);
            if (myFullScreen == null) {
				return;
			}
			// This local pen hides the field named p and draws no visible border.
			Pen p = new Pen(Brushes.Transparent, 1);
			// The transparent fill makes the right strip hit-testable, so it receives mouse
			// events; with width 1000 and height 800 the rectangle runs from (958,120) to
			// (1020,680).
			drawingContext.DrawRoundedRectangle(Brushes.Transparent, p, new Rect(new Point(Math.Max(1,myFullScreen.ActualWidth-42), 120), new Point(myFullScreen.ActualWidth + 20,Math.Max(1,myFullScreen.ActualHeight - 120))), 2,2);
        }
	}
}
