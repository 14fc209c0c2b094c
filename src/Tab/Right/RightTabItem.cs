/*
 * Implements a WPF tab item for the right-hand tab control that sets itself up when loaded, sizes
 * itself to the scroll viewport, and turns left clicks into single or multi-selection. On Loaded
 * it attaches its mouse and drag handlers, finds its parent RightTabControl, and sizes its
 * "RightTabBd" border. It then walks allLibs.dsfoo32ro32o90s3 to record prevBookId and to add
 * highlight adorners to the listed right tabs. All instances share the static
 * MultiSelectedRightItem list of Tag strings and the PrevMultiSelectedRightTabItemID anchor, which
 * the left-button handler updates and uses to repaint borders. A plain click clears
 * multi-selections in the left, custom and right tab controls, while Ctrl/Shift clicks add,
 * range-add or remove tabs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using SyleVia.BookData;
using SyleVia.Controls;
using SyleVia.Tab.Left;

namespace SyleVia.Tab.Right
{
	public partial class RightTabItem : TabItem, IDisposable
	{

		/// <summary>
		/// Registers TabItemTextBlock as a TextBlock-typed dependency property with a null default;
		/// the CLR wrapper below goes through GetValue/SetValue so styles and bindings can set it.
		/// </summary>
		public static readonly DependencyProperty TabItemTextBlockProperty =
			DependencyProperty.Register
			("TabItemTextBlock", typeof(TextBlock), typeof(RightTabItem), new UIPropertyMetadata(null));

		/// <summary>
		/// Both are copied from the main window on Loaded when it is a mainWindow, and stay null
		/// otherwise; allControls is fetched again lazily on left-button down.
		/// </summary>
		private fdserwezdsfe allControls;
		private adsdsae21q323 allLibs;
		/// <summary>
		/// Either assigned from outside or found by walking up to the nearest RightTabControl
		/// ancestor on Loaded and in UpdateWidth.
		/// </summary>
		public RightTabControl MyRightTabControl = null;
		public TabInfo MyTabInfo;

		public TextBlock TabItemTextBlock
		{
			get { return (TextBlock)GetValue(TabItemTextBlockProperty); }
			set { SetValue(TabItemTextBlockProperty, value); }
		}

		/// <summary>
		/// Shared by every RightTabItem: the Tag strings of the right tabs in the current
		/// multi-selection, reordered after each modifier click to follow the item order of
		/// allControls.dsfssdf34r23423.
		/// </summary>
		public static List<string> MultiSelectedRightItem = new List<string>();
		/// <summary>
		/// Tag of the last tab clicked with Shift+Ctrl, the anchor for the next range selection;
		/// plain clicks and single-modifier clicks set it back to null.
		/// </summary>
		public static string PrevMultiSelectedRightTabItemID = null;

		/// <summary>
		/// Ticks of this item's last modifier click, used to drop a repeat arriving within 0.2
		/// seconds; zero means no modifier click has happened yet.
		/// </summary>
		private long PrevTime = 0;
		private string prevBookId;

		public AdornerLayer adornerLayer;
		public RightEditableTextBoxAdorner editableTextBlockAdorner;
		public static bool IsEditingText = false;
		public static bool IsDoubleClicked = false;

		public static RightTabItem AdornedRightTabItem = null;

		/// <summary>
		/// Disposes whichever background workers are set; the disposing flag is not checked, so the
		/// call from the finalizer runs the same steps as Dispose().
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{

			if (MoveFileBackgroundWorker != null)
			{

				MoveFileBackgroundWorker.Dispose();
			}

			if (RemoveSomeBooksBackgroundWorker != null)
			{

				RemoveSomeBooksBackgroundWorker.Dispose();
			}

		}

		/// <summary>
		/// Runs the cleanup, then suppresses finalization so the finalizer does not run it a second
		/// time.
		/// </summary>
		public void Dispose()
		{

			Dispose(true);

			// Suppress finalization.
			GC.SuppressFinalize(this);
		}

		~RightTabItem()
		{
			// Do not re-create Dispose clean-up code here.
			Dispose(false);
		}


		/// <summary>
		/// Points DefaultStyleKey at RightTabItem so WPF looks for a style keyed by this type
		/// instead of using TabItem's; the code later looks up named borders such as "RightTabBd"
		/// in that template and skips its sizing and repainting steps when they are absent.
		/// </summary>
		static RightTabItem()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(RightTabItem), new FrameworkPropertyMetadata(typeof(RightTabItem)));
		}

		private BackgroundWorker MoveFileBackgroundWorker;
		private BackgroundWorker RemoveSomeBooksBackgroundWorker;

		public static RightTabItem DropedTabItem = null;
		public static RightTabItemClickedSection tabItemClickedSection;
		public static SyleVia.Tab.Left.TabItemNeighbors DragItemRelatedToDropItem;

		private static AdornerLayer _adornerLayer;
		private static RightTabInsertAdorner RightTabInsertAdorner;
		public static bool IsDragging = false;
		public static FrameworkElement DraggedCustomTabItem = null;

		public DispatcherTimer LoadBookTimer;
		public LoadBookControlInputData TobePreloadedBookInputData;
		private bool IsEnterLoadBookTimer = false;
		private bool IsFirstTimeLoadBook = true;

		/// <summary>
		/// Handlers are attached in RightTabItem_Loaded rather than here; AllowDrop is needed for
		/// the PreviewDrag and PreviewDrop handlers to receive drag events.
		/// </summary>
		public RightTabItem()
		{
			Loaded += RightTabItem_Loaded;
			this.AllowDrop = true;
		}

		/// <summary>
		/// Mirrors the context menu's visibility into mainWindow.sdfikioeorowe, true while shown
		/// and false once hidden; senders that are not a ContextMenu are ignored.
		/// </summary>
		private void Tabcm_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{

			if (sender is ContextMenu)
			{

				ContextMenu cm = (sender as ContextMenu);

				if (cm != null)
				{
					if (cm.IsVisible)
					{
						mainWindow.sdfikioeorowe = true;
					}
					else
					{
						mainWindow.sdfikioeorowe = false;
					}
				}
			}

		}

		/// <summary>
		/// Set on Loaded when IsHighLighted is true and added to the adorner layer of
		/// allControls.dsfssdf34r23423.
		/// </summary>
		public RightTabItemHighLightAdorner _RightTabHighLightAdorner;
		public bool IsHighLighted = false;

		private void RightTabItem_Loaded(object sender, RoutedEventArgs e)
		{

			// Each handler is removed before it is added, so when Loaded runs again every handler
			// still ends up subscribed once instead of twice.
			MouseEnter -= RightTabItem_MouseEnter2;
			MouseEnter += RightTabItem_MouseEnter2;
			MouseLeave -= RightTabItem_MouseLeave2;
			MouseLeave += RightTabItem_MouseLeave2;

			// As-cast gives null when the applied template has no border of that name, and the
			// width step below is then skipped.
			var mainBorder = this.Template.FindName("RightTabBd", this) as Border;

			this.PreviewMouseDown -= RightTabItem_PreviewMouseDown;
			this.PreviewMouseDown += RightTabItem_PreviewMouseDown;
			this.MouseUp -= RightTabItem_MouseUp;
			this.MouseUp += RightTabItem_MouseUp;
			this.PreviewDragEnter -= RightTabItem_PreviewDragEnter;
			this.PreviewDragEnter += RightTabItem_PreviewDragEnter;
			this.PreviewDragLeave -= RightTabItem_PreviewDragLeave;
			this.PreviewDragLeave += RightTabItem_PreviewDragLeave;
			this.PreviewDragOver -= RightTabItem_PreviewDragOver;
			this.PreviewDragOver += RightTabItem_PreviewDragOver;
			this.MouseRightButtonDown -= RightTabItem_MouseRightButtonDown;
			this.MouseRightButtonDown += RightTabItem_MouseRightButtonDown;
			this.MouseLeftButtonUp -= RightTabItem_MouseLeftButtonUp;
			this.MouseLeftButtonUp += RightTabItem_MouseLeftButtonUp;
			this.PreviewMouseDoubleClick -= RightTabItem_PreviewMouseDoubleClick;
			this.PreviewMouseDoubleClick += RightTabItem_PreviewMouseDoubleClick;
			this.PreviewMouseLeftButtonDown -= RightTabItem_PreviewMouseLeftButtonDown;
			this.PreviewMouseLeftButtonDown += RightTabItem_PreviewMouseLeftButtonDown;
			this.PreviewDrop -= RightTabItem_PreviewDrop;
			this.PreviewDrop += RightTabItem_PreviewDrop;

			IsTabStop = false;
			FocusVisualStyle = null;

			if (System.Windows.Application.Current.MainWindow is mainWindow)
			{
				allLibs = (System.Windows.Application.Current.MainWindow as mainWindow).allLibs;
				allControls = (System.Windows.Application.Current.MainWindow as mainWindow).allControls;
			}

			if (MyRightTabControl == null)
			{
				RightTabControl tc = FindParentControl<RightTabControl>(this);
				if (tc != null)
				{
					MyRightTabControl = tc;
				}
			}

			// Width example: a ViewportWidth of 300 gives a border width of 298, and a viewport of
			// 5 gives 3, which Math.Max raises to 10. LayoutUpdated is also unsubscribed before
			// subscribing, for the same reason as the handlers above.
			if (MyRightTabControl != null && mainBorder != null)
			{
				VirtualizingRightTabPanel vtp = RightHelper.FindVirtualizingTabPanel(MyRightTabControl);

				if (vtp != null && vtp.ScrollOwner != null)
				{
					mainBorder.Width = Math.Max(10, vtp.ScrollOwner.ViewportWidth - Convert.ToDouble(2));
				}

				MyRightTabControl.LayoutUpdated -= RightTabControl_LayoutUpdated;
				MyRightTabControl.LayoutUpdated += RightTabControl_LayoutUpdated;
			}

			// Calls kjfgh34fgdhhgf, then takes the first sdf34e23fds entry whose adfs234dfsdfd
			// equals y4543dsfs3432dfd. Inside that entry's dfgdf43dfg433 list it takes the first
			// element whose fdgs4dfgdfg equals adf4ygfgh54fg and stores its fdsg435hjghf56fgf in
			// prevBookId. Both breaks stop at the first match, so later duplicates are never
			// visited, and prevBookId is left unchanged when nothing matches.
			if (allLibs != null && allLibs.dsfoo32ro32o90s3 != null)
			{

				allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
			}

			if (allLibs != null && allLibs.dsfoo32ro32o90s3 != null && allLibs.dsfoo32ro32o90s3.sdf34e23fds != null)
			{

				for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
				{

					if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
					{
						allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();

						for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; j++)
						{
							if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg)
							{
								allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfgshgddfgd();

								prevBookId = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdsg435hjghf56fgf;

								break;
							}
						}

						break;
					}
				}
			}

			// A pending highlight request is applied once: any existing adorner is removed, a new
			// one built with 0.35 is added if the adorner layer exists, and the flag is cleared
			// even when no layer was found.
			if (IsHighLighted == true)
			{
				RemoveRightTabHighLightAdorner();

				_adornerLayer = AdornerLayer.GetAdornerLayer(allControls.dsfssdf34r23423);

				if (_adornerLayer != null)
				{

					_RightTabHighLightAdorner = new RightTabItemHighLightAdorner(this, Convert.ToDouble(0.35), _adornerLayer);

					if (_RightTabHighLightAdorner != null)
					{

						_adornerLayer.Add(_RightTabHighLightAdorner);
					}
				}

				IsHighLighted = false;
			}

			// Runs only with no Shift or Ctrl key held and only while this item is the selected
			// item of allControls.dsfssdf34r23423; it repeats the lookup above to reach the same
			// matched element.
			if ((!Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift) && !Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl)) && allControls.dsfssdf34r23423.SelectedItem == this && allLibs != null && allLibs.dsfoo32ro32o90s3 != null)
			{
				allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();

				for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
				{

					if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
					{
						allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();

						for (int k = 0; k < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; k++)
						{
							if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[k].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg)
							{
								allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[k].dfgshgddfgd();

								// When the element's dsfsd3432df flag is set and sdfs543234dsfds
								// holds Tags, the flag is cleared first. Every right tab whose Tag
								// is in that list then gets CreateHighLightAdorner, and the list
								// is emptied, so the highlight happens once. Counter m ends the
								// scan once as many tabs matched as the list holds; with two Tags
								// found at items 3 and 7, the loop stops at item 7.
								if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[k].dsfsd3432df && allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[k].sdfs543234dsfds.Count > 0)
								{
									allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[k].dsfsd3432df = false;

									int m = 0;
									for (int l = 0; l < allControls.dsfssdf34r23423.Items.Count; l++)
									{
										if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[k].sdfs543234dsfds.Contains((allControls.dsfssdf34r23423.Items[l] as RightTabItem).Tag.ToString()))
										{
											m += 1;

											(allControls.dsfssdf34r23423.Items[l] as RightTabItem).CreateHighLightAdorner();

											if (m == allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[k].sdfs543234dsfds.Count)
											{
												break;
											}
										}
									}

									allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[k].sdfs543234dsfds.Clear();
								}

								break;
							}
						}

						break;
					}
				}
			}
		}

		/// <summary>
		/// Reapplies the border width rule used on Loaded: viewport width minus 2, at least 10. It
		/// does not subscribe to LayoutUpdated again.
		/// </summary>
		public void UpdateWidth()
		{
			var mainBorder = this.Template.FindName("RightTabBd", this) as Border;

			if (MyRightTabControl == null)
			{
				RightTabControl tc = FindParentControl<RightTabControl>(this);
				if (tc != null)
				{
					MyRightTabControl = tc;
				}
			}

			if (MyRightTabControl != null && mainBorder != null)
			{
				VirtualizingRightTabPanel vtp = RightHelper.FindVirtualizingTabPanel(MyRightTabControl);

				if (vtp != null && vtp.ScrollOwner != null)
				{
					mainBorder.Width = Math.Max(10, vtp.ScrollOwner.ViewportWidth - Convert.ToDouble(2));
				}
			}
		}

		private void RightTabItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			bool ShouldResetMouse = false;

			// Proceeds only when this item is both sender and source, so presses that bubble from
			// child elements are ignored. The press must also lie within 0..ActualWidth and
			// 0..ActualHeight in the item's own coordinates.
			if (!(sender == this && e.Source == this && e.GetPosition(this).X <= ActualWidth && e.GetPosition(this).Y <= ActualHeight))
			{
				return;
			}
			else
			{
				if (e.GetPosition(this).X < 0 || e.GetPosition(this).Y < 0)
				{
					return;
				}
			}

			// allControls can still be null if Loaded has not run. The handler then stops if the
			// main window or any of the three tab controls is still missing.
			if (allControls == null)
			{
				allControls = (System.Windows.Application.Current.MainWindow as mainWindow).allControls;
			}

			if (allControls == null || allControls.dfd967856dfg == null || allControls.saddasdweqwewqeqwe == null || allControls.dsfssdf34r23423 == null)
			{
				return;
			}

			// Clicking a right tab ends any left-side multi-selection: each listed left tab gets
			// LeftTabBd painted with a frozen #7E7F7F brush and TopBdCustomTabItem set to 0.3
			// opacity, and its Tag is removed. The loop ends at the first non-matching item after
			// the list has emptied. Freezing lets one brush instance be shared by all those
			// borders.
			if (SyleVia.Tab.Left.LeftTabItem.MultiSelectedLeftItem.Count > 0)
			{
				var converter = new BrushConverter();
				var _tmp_brush1 = (SolidColorBrush)converter.ConvertFromString("#7E7F7F");

				if (_tmp_brush1.CanFreeze == true)
				{
					_tmp_brush1.Freeze();
				}

				for (int i = 0; i < allControls.dfd967856dfg.Items.Count; i++)
				{
					if (SyleVia.Tab.Left.LeftTabItem.MultiSelectedLeftItem.Contains((allControls.dfd967856dfg.Items[i] as SyleVia.Tab.Left.LeftTabItem).Tag.ToString()))
					{
						var theTargetBorder = SyleVia.Tab.Left.UIChildFinder.FindChild(allControls.dfd967856dfg.Items[i] as SyleVia.Tab.Left.LeftTabItem, "LeftTabBd") as Border;
						var theTargetBorder2 = SyleVia.Tab.Left.UIChildFinder.FindChild(allControls.dfd967856dfg.Items[i] as SyleVia.Tab.Left.LeftTabItem, "TopBdCustomTabItem") as Border;

						if (theTargetBorder != null)
						{
							theTargetBorder.Background = _tmp_brush1;
						}

						if (theTargetBorder2 != null)
						{
							theTargetBorder2.Opacity = Convert.ToDouble(0.3);
						}

						SyleVia.Tab.Left.LeftTabItem.MultiSelectedLeftItem.Remove((allControls.dfd967856dfg.Items[i] as SyleVia.Tab.Left.LeftTabItem).Tag.ToString());
					}
					else if (SyleVia.Tab.Left.LeftTabItem.MultiSelectedLeftItem.Count == 0)
					{
						break;
					}
				}

				// A layout pass is forced on the left panel. The final Clear drops any Tags that
				// matched no item in the left control.
				SyleVia.Tab.Left.VirtualizingLeftTabPanel vtp = SyleVia.Tab.Left.LeftHelper.FindVirtualizingTabPanel(allControls.dfd967856dfg);
				if (vtp != null)
				{
					vtp.UpdateLayout();
				}

				SyleVia.Tab.Left.LeftTabItem.MultiSelectedLeftItem.Clear();
			}

			// Applies the same reset to the custom tab control, using its "Bd" border and an
			// opacity of 0.1.
			if (SyleVia.Interface.Tab.CustomTabItem.MultiSelectedCustomItem.Count > 0)
			{
				var converter = new BrushConverter();
				var _tmp_brush2 = (SolidColorBrush)converter.ConvertFromString("#7E7F7F");

				if (_tmp_brush2.CanFreeze == true)
				{
					_tmp_brush2.Freeze();
				}

				for (int i = 0; i < allControls.saddasdweqwewqeqwe.Items.Count; i++)
				{
					if (SyleVia.Interface.Tab.CustomTabItem.MultiSelectedCustomItem.Contains((allControls.saddasdweqwewqeqwe.Items[i] as SyleVia.Interface.Tab.CustomTabItem).Tag.ToString()))
					{
						var theTargetBorder = SyleVia.Tab.Left.UIChildFinder.FindChild(allControls.saddasdweqwewqeqwe.Items[i] as SyleVia.Interface.Tab.CustomTabItem, "Bd") as Border;
						var theTargetBorder2 = SyleVia.Tab.Left.UIChildFinder.FindChild(allControls.saddasdweqwewqeqwe.Items[i] as SyleVia.Interface.Tab.CustomTabItem, "TopBdCustomTabItem") as Border;

						if (theTargetBorder != null)
						{
							theTargetBorder.Background = _tmp_brush2;
						}

						if (theTargetBorder2 != null)
						{
							theTargetBorder2.Opacity = Convert.ToDouble(0.1);
						}

						SyleVia.Interface.Tab.CustomTabItem.MultiSelectedCustomItem.Remove((allControls.saddasdweqwewqeqwe.Items[i] as SyleVia.Interface.Tab.CustomTabItem).Tag.ToString());
					}
					else if (SyleVia.Interface.Tab.CustomTabItem.MultiSelectedCustomItem.Count == 0)
					{
						break;
					}
				}

				SyleVia.Interface.Tab.CustomVirtualizingTabPanel vtp = SyleVia.Interface.Tab.CustomTabControl.FindVirtualizingTabPanel(allControls.saddasdweqwewqeqwe);
				if (vtp != null)
				{
					vtp.UpdateLayout();
				}

				SyleVia.Interface.Tab.CustomTabItem.MultiSelectedCustomItem.Clear();
			}

			// This item is focused and selected before any modifier handling, so every accepted
			// click, with or without modifiers, selects it.
			Keyboard.Focus(this);
			IsSelected = true;

			// With no modifier, the range anchor is reset. The right multi-selection is kept when
			// it is empty or already holds this tab. Otherwise every listed right tab is repainted
			// with #7E7F7F and 0.1, and the list is emptied.
			if ((!Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift) && !Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl)))
			{
				PrevMultiSelectedRightTabItemID = null;

				if (MultiSelectedRightItem.Count == 0)
				{
					return;
				}

				if (MultiSelectedRightItem.Contains(this.Tag.ToString()))
				{
					return;
				}
				else
				{
					var converter = new BrushConverter();
					var _tmp_brush = (SolidColorBrush)converter.ConvertFromString("#7E7F7F");


					if (_tmp_brush.CanFreeze == true)
					{
						_tmp_brush.Freeze();
					}

					for (int i = 0; i < allControls.dsfssdf34r23423.Items.Count; i++)
					{
						if (MultiSelectedRightItem.Contains((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString()))
						{
							var theTargetBorder = SyleVia.Tab.Left.UIChildFinder.FindChild(allControls.dsfssdf34r23423.Items[i] as RightTabItem, "RightTabBd") as Border;
							var theTargetBorder2 = SyleVia.Tab.Left.UIChildFinder.FindChild(allControls.dsfssdf34r23423.Items[i] as RightTabItem, "TopBdCustomTabItem") as Border;

							if (theTargetBorder != null)
							{
								theTargetBorder.Background = _tmp_brush;
							}

							if (theTargetBorder2 != null)
							{
								theTargetBorder2.Opacity = Convert.ToDouble(0.1);
							}

							MultiSelectedRightItem.Remove((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString());
						}
						else if (MultiSelectedRightItem.Count == 0)
						{
							break;
						}
					}

					VirtualizingRightTabPanel vtp = RightHelper.FindVirtualizingTabPanel(allControls.dsfssdf34r23423);
					if (vtp != null)
					{
						vtp.UpdateLayout();
					}

					MultiSelectedRightItem.Clear();
				}
			}
			else if (e.ButtonState == MouseButtonState.Pressed)
			{
				// Marks the event handled for the modifier path, so handlers that honor Handled do
				// not act on this press.
				e.Handled = true;

				bool DidPrevMouseBlock = false;
				bool RemovedItemId = false;
				bool AddedSomeMuItems = false;

				if ((Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)))
				{

					// Debounce example: modifier clicks at 0.00 s and 0.15 s leave the second
					// ignored. A third click at 0.40 s is measured from 0.15 s (0.25 s apart) and
					// proceeds. The time is updated even when a click is ignored.
					DateTime currentDate = DateTime.Now;

					if (PrevTime == 0)
					{
						PrevTime = currentDate.Ticks;
					}
					else
					{
						TimeSpan diff = TimeSpan.FromTicks(currentDate.Ticks - PrevTime);

						if (diff.TotalSeconds < 0.2)
						{
							PrevTime = currentDate.Ticks;
							return;
						}
						else
						{
							PrevTime = currentDate.Ticks;
						}
					}

					if (!MultiSelectedRightItem.Contains(this.Tag.ToString()))
					{
						if (MultiSelectedRightItem.Count == 0)
						{
							PrevMultiSelectedRightTabItemID = null;
						}

						// Range mode needs Shift and Ctrl from the same side of the keyboard; left
						// Shift with right Ctrl falls to the single-add branch below.
						if ((Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.LeftCtrl)) ||
							(Keyboard.IsKeyDown(Key.RightShift) && Keyboard.IsKeyDown(Key.RightCtrl)))
						{
							ShouldResetMouse = true;

							// Range walk in item order: the first tab whose Tag equals this tab's
							// or the anchor starts adding, every later tab is added, and the
							// second such tab is added and ends the scan. Example: anchor at index
							// 2 and click at index 5 add indices 2, 3, 4 and 5. If the anchor is
							// not among the items, everything from this tab to the end is added.
							if (PrevMultiSelectedRightTabItemID != null && PrevMultiSelectedRightTabItemID != this.Tag.ToString())
							{
								bool IsYes = false;
								bool isFinished = false;
								AddedSomeMuItems = true;

								for (int i = 0; i < allControls.dsfssdf34r23423.Items.Count; i++)
								{
									if ((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString() == this.Tag.ToString() || (allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString() == PrevMultiSelectedRightTabItemID)
									{
										if (IsYes == true)
										{
											if (!MultiSelectedRightItem.Contains((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString()))
											{
												MultiSelectedRightItem.Add((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString());
											}
										}

										if (IsYes)
										{
											IsYes = false;
											isFinished = true;
										}
										else
										{
											IsYes = true;
										}

										if (IsYes == true)
										{
											if (!MultiSelectedRightItem.Contains((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString()))
											{
												MultiSelectedRightItem.Add((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString());
											}
										}
									}

									if (IsYes == true && !MultiSelectedRightItem.Contains((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString()))
									{
										MultiSelectedRightItem.Add((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString());
									}

									if (isFinished)
									{
										break;
									}
								}

							}
							else
							{
								// Without a usable anchor, only this tab is added, and
								// DidPrevMouseBlock limits repainting to its own borders.
								if (!MultiSelectedRightItem.Contains(this.Tag.ToString()))
								{
									MultiSelectedRightItem.Add(this.Tag.ToString());
								}
								DidPrevMouseBlock = true;
							}

							// This tab becomes the anchor for the next Shift+Ctrl click.
							PrevMultiSelectedRightTabItemID = this.Tag.ToString();
						}
						else
						{
							// With Ctrl only or Shift only, this tab alone is added and the anchor
							// is cleared.
							PrevMultiSelectedRightTabItemID = null;

							if (!MultiSelectedRightItem.Contains(this.Tag.ToString()))
							{
								MultiSelectedRightItem.Add(this.Tag.ToString());
							}

							DidPrevMouseBlock = true;
						}
					}
					else
					{
						// For an already selected tab, a Shift+Ctrl click runs the same range walk
						// and never removes anything. Any other modifier combination clears the
						// anchor and deselects this tab below.
						if ((Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.LeftCtrl)) ||
							(Keyboard.IsKeyDown(Key.RightShift) && Keyboard.IsKeyDown(Key.RightCtrl)))
						{
							ShouldResetMouse = true;

							if (PrevMultiSelectedRightTabItemID != null && PrevMultiSelectedRightTabItemID != this.Tag.ToString())
							{
								bool IsYes = false;
								bool isFinished = false;
								AddedSomeMuItems = true;

								for (int i = 0; i < allControls.dsfssdf34r23423.Items.Count; i++)
								{
									if ((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString() == this.Tag.ToString() || (allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString() == PrevMultiSelectedRightTabItemID)
									{
										if (IsYes == true)
										{
											if (!MultiSelectedRightItem.Contains((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString()))
											{
												MultiSelectedRightItem.Add((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString());
											}
										}

										if (IsYes)
										{
											IsYes = false;
											isFinished = true;
										}
										else
										{
											IsYes = true;
										}

										if (IsYes == true)
										{
											if (!MultiSelectedRightItem.Contains((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString()))
											{
												MultiSelectedRightItem.Add((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString());
											}
										}
									}

									if (IsYes == true && !MultiSelectedRightItem.Contains((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString()))
									{
										MultiSelectedRightItem.Add((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString());
									}

									if (isFinished)
									{
										break;
									}
								}


							}

							PrevMultiSelectedRightTabItemID = this.Tag.ToString();
						}
						else
						{
							PrevMultiSelectedRightTabItemID = null;
						}


						if (!ShouldResetMouse)
						{
							// Only a non-range click removes the tab; RemovedItemId then leads to
							// its borders being reset at the end.
							if (MultiSelectedRightItem.Contains(this.Tag.ToString()))
							{
								MultiSelectedRightItem.Remove(this.Tag.ToString());
								RemovedItemId = true;
							}
						}

					}
				}


				if (allControls.dsfssdf34r23423 != null)
				{
					// Reorders the selection to follow the items' order. Example: list [C, A] over
					// items A, B, C becomes [A, C]. The list is replaced only if every Tag was
					// found, so Tags with no matching item keep the old order.
					List<string> MyHolder = new List<string>(MultiSelectedRightItem);
					List<string> ResultHolder = new List<string>();

					for (int i = 0; i < allControls.dsfssdf34r23423.Items.Count; i++)
					{
						for (int j = 0; j < MyHolder.Count; j++)
						{
							if ((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString() == MyHolder[j])
							{
								ResultHolder.Add(MyHolder[j]);

								MyHolder.RemoveAt(j);

								break;
							}
						}

						if (MyHolder.Count == 0)
						{
							break;
						}
					}

					if (ResultHolder.Count == MultiSelectedRightItem.Count)
					{
						MultiSelectedRightItem.Clear();
						MultiSelectedRightItem.AddRange(ResultHolder);
					}
				}


				// After a range add, every selected right tab is painted #748085 with 0.05 opacity
				// and the handler returns; tabs outside the selection keep their look.
				if (AddedSomeMuItems)
				{
					if (allControls.dsfssdf34r23423 == null)
					{
						return;
					}

					var converter = new BrushConverter();
					var _tmp_brush = (SolidColorBrush)converter.ConvertFromString("#748085");

					for (int i = 0; i < allControls.dsfssdf34r23423.Items.Count; i++)
					{
						if (MultiSelectedRightItem.Contains((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString()))
						{
							var theTargetBorder = SyleVia.Tab.Left.UIChildFinder.FindChild(allControls.dsfssdf34r23423.Items[i] as RightTabItem, "RightTabBd") as Border;
							var theTargetBorder2 = SyleVia.Tab.Left.UIChildFinder.FindChild(allControls.dsfssdf34r23423.Items[i] as RightTabItem, "TopBdCustomTabItem") as Border;

							if (theTargetBorder != null)
							{
								theTargetBorder.Background = _tmp_brush;
							}

							if (theTargetBorder2 != null)
							{
								theTargetBorder2.Opacity = Convert.ToDouble(0.05);
							}
						}
					}

					return;
				}

				// A single add repaints only this tab's two borders with #748085 and 0.05.
				if (DidPrevMouseBlock)
				{
					var converter = new BrushConverter();
					var _tmp_brush = (SolidColorBrush)converter.ConvertFromString("#748085");

					var theTargetBorder = SyleVia.Tab.Left.UIChildFinder.FindChild(this, "RightTabBd") as Border;
					var theTargetBorder2 = SyleVia.Tab.Left.UIChildFinder.FindChild(this, "TopBdCustomTabItem") as Border;

					if (theTargetBorder != null)
					{
						theTargetBorder.Background = _tmp_brush;
					}

					if (theTargetBorder2 != null)
					{
						theTargetBorder2.Opacity = Convert.ToDouble(0.05);
					}

					return;
				}

				// After a removal, this tab's borders go back to #7E7F7F and 0.1, the same values
				// this handler uses when it clears right selections.
				if (RemovedItemId)
				{
					var converter = new BrushConverter();
					var _tmp_brush = (SolidColorBrush)converter.ConvertFromString("#7E7F7F");

					var theTargetBorder = SyleVia.Tab.Left.UIChildFinder.FindChild(this, "RightTabBd") as Border;
					var theTargetBorder2 = SyleVia.Tab.Left.UIChildFinder.FindChild(this, "TopBdCustomTabItem") as Border;

					if (theTargetBorder != null)
					{
						theTargetBorder.Background = _tmp_brush;
					}

					if (theTargetBorder2 != null)
					{
						theTargetBorder2.Opacity = Convert.ToDouble(0.1);
					}
				}

			}
		}
	}
}
