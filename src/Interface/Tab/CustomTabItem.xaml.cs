/*
 * A WPF tab item that attaches its own mouse and drag handlers when loaded and keeps one
 * multi-selection of tabs, shared by every instance, keyed by each tab's Tag string. Loaded takes
 * allControls and allLibs from the main window, calls kjfgh34fgdhhgf on dsfoo32ro32o90s3 and reads
 * the matching entry's adf4ygfgh54fg into prevSubCatId, which the button-up handler later compares
 * with this tab's Tag. A left press first clears any pending multi-selection on the LeftTabItem
 * and RightTabItem lists. It then selects and focuses this tab and writes its Tag into that entry.
 * Last, it applies a plain, Ctrl or Shift+Ctrl selection across the items of
 * allControls.saddasdweqwewqeqwe and repaints their "Bd" and "TopBdCustomTabItem" borders.
 * Disposal releases three BackgroundWorker fields.
 */
using SyleVia.BookData;
using SyleVia.Controls;
using SyleVia.Tab.Left;
using SyleVia.Tab.Right;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;


namespace SyleVia.Interface.Tab
{
	/// <summary>
	/// 🐶左右共通 🥊🥊
	/// </summary>
	public partial class CustomTabItem : TabItem, IDisposable
	{
		#region ⭐DependencyPropertyによりプロパティを定義 🏠✨
		/// <summary>
		/// Registered with a null default and no change callback, so setting Icon only stores the
		/// value for bindings to read.
		/// </summary>
		public static readonly DependencyProperty IconProperty =
			DependencyProperty.Register("Icon", typeof(object), typeof(CustomTabItem),
				new UIPropertyMetadata(null));

		public object Icon
		{
			get { return (object)GetValue(IconProperty); }
			set { SetValue(IconProperty, value); }
		}

		/// <summary>
		/// Same pattern as IconProperty, but typed as TextBlock; the setter casts the value to
		/// TextBlock before storing it.
		/// </summary>
		public static readonly DependencyProperty TabItemTextBlockProperty =
			DependencyProperty.Register("TabItemTextBlock", typeof(TextBlock), typeof(CustomTabItem),
				new UIPropertyMetadata(null));

		public TextBlock TabItemTextBlock
		{
			get { return (TextBlock)GetValue(TabItemTextBlockProperty); }
			set { SetValue(TabItemTextBlockProperty, (TextBlock)value); }
		}
		#endregion

		private bool IsFirstTimeLoadBook = true;
		/// <summary>
		/// Set in Loaded from the main window and left null when the main window is another type;
		/// every block below that checks allLibs for null is then skipped.
		/// </summary>
		private adsdsae21q323 allLibs = null;
		/// <summary>
		/// Also set in Loaded; the press handler uses it without a null check, so it needs Loaded
		/// to have run with mainWindow as the application's main window.
		/// </summary>
		private fdserwezdsfe allControls = null;

		// HomeWindow/ClickedBook...で使われる。
		public DispatcherTimer LoadBookTimer = null;

		private bool IsEnterLoadBookTimer = false;

		/// <summary>
		/// Static, so a single selection set spans all CustomTabItem instances; after each Shift or
		/// Ctrl press it is reordered to match the order of the tab control's items.
		/// </summary>
		public static List<string> MultiSelectedCustomItem = new List<string>();

		/// <summary>
		/// Anchor for Shift+Ctrl range selection: set to the clicked Tag after a Shift+Ctrl press,
		/// and reset to null after a plain press, a Ctrl-only press, or whenever the set is empty.
		/// </summary>
		public static string PrevMultiSelectedCustomTabItemID = null;
		/// <summary>
		/// Ticks of the last Shift or Ctrl press on this instance, used to drop repeats under 0.2
		/// seconds apart; 0 means no such press yet.
		/// </summary>
		private long PrevTime = 0;

		/// <summary>
		/// Stays null until Loaded finds a matching entry; while it is null, MouseLeftButtonUp
		/// saves nothing.
		/// </summary>
		private string prevSubCatId = null;

		public static CustomTabItem DropedTabItem = null;

		public static TabItemClickedSection tabItemClickedSection;

		public static TabItemNeighbors DragItemRelatedToDropItem;


		#region DragEnterSampleで使われる
		public AdornerLayer adornerLayer = null;

		public CustomEditableTextBoxAdorner editableTextBlockAdorner = null;
		#endregion 🐘END

		#region DragOverSampleで使われる
		public static bool IsDoubleClicked = false;
		public static bool IsEditingText = false;

		/// <summary>
		/// One-shot flag read by Loaded: when true, the highlight adorner is added and the flag is
		/// cleared, so it affects only the next load.
		/// </summary>
		public bool IsHighLighted = false;

		public bool WorkingOnData = false;

		private BackgroundWorker RemoveAllSubCatBackgroundWorker = null;

		private BackgroundWorker RemoveSomeSubCatBackgroundWorker = null;

		private BackgroundWorker MoveFilesBackgroundWorker = null;

		private LeftCustomTabItemInsertPreviewAdorner _CustomRightTabInsertPreviewAdorner = null;

		/// <summary>
		/// Static, so every tab shares the same layer; Loaded takes it from the tab control rather
		/// than from the item.
		/// </summary>
		private static AdornerLayer _adornerLayer = null;
		/// <summary>
		/// Removed through RemoveCustomTabHighLightAdorner before Loaded adds a new one, so
		/// repeated loads do not stack highlights.
		/// </summary>
		public CustomTabItemHighLightAdorner _CustomTabHighLightAdorner = null;

		private static CustomTabInsertAdorner _customTabInsertAdorner = null;
		#endregion 🍺END

		#region タブ移動で使われる
		public static bool IsDragging = false;

		public static FrameworkElement DraggedCustomTabItem = null;

		public static string MouseMoveCurrentCustomTabItemID = null;
		#endregion 🍺END

		/// <summary>
		/// Handlers are attached in Loaded rather than here. AllowDrop must be true for the drag
		/// and drop events wired there to reach this element.
		/// </summary>
		public CustomTabItem()
		{
			this.Loaded += CustomTabItem_Loaded;
			AllowDrop = true;
		}

		/// <summary>
		/// Points the default style key at this type, so WPF looks up a style keyed by
		/// CustomTabItem instead of using TabItem's.
		/// </summary>
		static CustomTabItem()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomTabItem), new FrameworkPropertyMetadata(typeof(CustomTabItem)));
		}

		// 主に「使い終わった時(Disposeメソッドが呼ばれた時)」
		// に解放する必要のある全てのリソースを解放しています。        
		protected virtual void Dispose(bool disposing)
		{
			// Each worker is disposed only if it was created. The same steps run whether the call
			// comes from Dispose() or from the finalizer.
			if (MoveFilesBackgroundWorker != null)
			{
				MoveFilesBackgroundWorker.Dispose();
			}

			if (RemoveAllSubCatBackgroundWorker != null)
			{
				RemoveAllSubCatBackgroundWorker.Dispose();
			}

			if (RemoveSomeSubCatBackgroundWorker != null)
			{
				RemoveSomeSubCatBackgroundWorker.Dispose();
			}
		}

		// クラスを使い終わった際に呼ばれるメソッド (IDisposableのメソッド)
		public void Dispose()
		{
			Dispose(true);

			// Without this call, the finalizer would later run Dispose(false) on an object that
			// was already disposed.
			GC.SuppressFinalize(this);
		}

		// ファイナライザ
		~CustomTabItem()
		{
			Dispose(false);
		}

		/// <summary>
		/// Copies a context menu's visibility into mainWindow.sdfikioeorowe: true while the menu is
		/// shown and false once it is hidden. Senders of any other type are ignored.
		/// </summary>
		private void Tabcm_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (sender is ContextMenu)
			{
				ContextMenu cm = sender as ContextMenu;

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
		/// WPF raises Loaded again each time the element re-enters the visual tree, so each handler
		/// is removed before it is added to keep it from being attached twice.
		/// </summary>
		private void CustomTabItem_Loaded(object sender, RoutedEventArgs e)
		{
			this.FocusVisualStyle = null;
			this.MouseEnter -= CustomTabItem_MouseEnter;
			this.MouseEnter += CustomTabItem_MouseEnter;
			this.MouseLeave -= CustomTabItem_MouseLeave;
			this.MouseLeave += CustomTabItem_MouseLeave;

			Border _Border = this.Template.FindName("Bd", this) as Border;

			#region タブ移動で使われる
			this.PreviewMouseDown -= CustomTabItem_PreviewMouseDown;
			this.PreviewMouseDown += CustomTabItem_PreviewMouseDown;
			this.MouseUp -= CustomTabItem_MouseUp;
			this.MouseUp += CustomTabItem_MouseUp;
			#endregion

			#region CustomTabItemの中で
			this.PreviewDragEnter -= CustomTabItem_PreviewDragEnter;
			this.PreviewDragEnter += CustomTabItem_PreviewDragEnter;
			this.PreviewDragLeave -= CustomTabItem_PreviewDragLeave;
			this.PreviewDragLeave += CustomTabItem_PreviewDragLeave;
			this.PreviewDragOver -= CustomTabItem_PreviewDragOver;
			this.PreviewDragOver += CustomTabItem_PreviewDragOver;
			#endregion

			#region CustomTabItemの中にドロップする
			this.MouseRightButtonDown -= CustomTabItem_MouseRightButtonDown;
			this.MouseRightButtonDown += CustomTabItem_MouseRightButtonDown;
			this.MouseLeftButtonUp -= CustomTabItem_MouseLeftButtonUp;
			this.MouseLeftButtonUp += CustomTabItem_MouseLeftButtonUp;

			this.PreviewMouseLeftButtonDown -= CustomTabItem_PreviewMouseLeftButtonDown;
			this.PreviewMouseLeftButtonDown += CustomTabItem_PreviewMouseLeftButtonDown;

			this.PreviewDrop -= CustomTabItem_PreviewDrop;
			this.PreviewDrop += CustomTabItem_PreviewDrop;
			this.PreviewMouseDoubleClick -= CustomTabItem_PreviewMouseDoubleClick;
			this.PreviewMouseDoubleClick += CustomTabItem_PreviewMouseDoubleClick;
			#endregion

			this.IsTabStop = false;
			this.FocusVisualStyle = null;

			// allControls and allLibs are filled only when the main window is a mainWindow;
			// otherwise they keep their current values.
			if (Application.Current.MainWindow is mainWindow)
			{
				allControls = (Application.Current.MainWindow as mainWindow).allControls;

				allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
			}

			// kjfgh34fgdhhgf is called before sdf34e23fds is scanned; the click handlers call it
			// before their scans as well.
			if (allLibs != null && allLibs.dsfoo32ro32o90s3 != null)
			{
				allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
			}

			if (allLibs != null && allLibs.dsfoo32ro32o90s3 != null)
			{
				// Takes the first entry whose adfs234dfsdfd equals y4543dsfs3432dfd. It calls
				// fghfgh443rfgrnuy56tgh on that entry and copies its adf4ygfgh54fg into
				// prevSubCatId. If no entry matches, prevSubCatId keeps its previous value, which
				// is null on the first load.
				for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
				{
					if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
					{
						allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();

						prevSubCatId = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;

						break;
					}
				}

			}

			#region 選択中に他のタブをハイライト
			if (this.IsHighLighted == true)
			{
				RemoveCustomTabHighLightAdorner();

				// The layer is looked up on the tab control allControls.saddasdweqwewqeqwe. If it
				// is null, no adorner is added, but the flag is still cleared below.
				_adornerLayer = AdornerLayer.GetAdornerLayer(allControls.saddasdweqwewqeqwe);

				if (_adornerLayer != null)
				{
					_CustomTabHighLightAdorner = new CustomTabItemHighLightAdorner(this, 0.35, _adornerLayer);

					if (_CustomTabHighLightAdorner != null)
					{
						_adornerLayer.Add(_CustomTabHighLightAdorner);
					}
				}

				this.IsHighLighted = false;
			}
			#endregion 🐘END

		} // END CustomTabItem_Loaded(object sender, RoutedEventArgs e)

		/// <summary>
		/// Runs on the tunnelling left press, before TabItem's own selection handling. The order
		/// is: clear the left and right selections, select and focus this tab, save its Tag, then
		/// apply the modifier-key selection and repaint.
		/// </summary>
		private void CustomTabItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Set for Shift+Ctrl presses; it keeps the Ctrl-deselect step further down from
			// removing this tab.
			bool IsFlgShift = false;

			// Continues only when the press was raised with this item itself as Source and lies
			// within its actual size. With the negative check below, only points from 0 to
			// ActualWidth and from 0 to ActualHeight pass.
			if (!(sender == this && e.Source == this && e.GetPosition(this).X <= this.ActualWidth && e.GetPosition(this).Y <= this.ActualHeight))
			{
				return;
			}

			// 零以下の時も抜ける。
			if (e.GetPosition(this).X < 0 || e.GetPosition(this).Y < 0)
			{
				return;
			}

			#region LeftTabItemsの複数選択をクリアする🐎
			// Resets the look of any multi-selected left-list tabs and empties that set. Unlike
			// the right-list branch, processing continues afterwards.
			if (LeftTabItem.MultiSelectedLeftItem.Count > 0)
			{
				// Freezing makes the single brush read-only, so the same instance can be assigned
				// to many borders.
				BrushConverter bc = new BrushConverter(); Brush br;
				br = (Brush)bc.ConvertFromString("#7E7F7F");// 🐘✨
				if (br.CanFreeze)
				{
					br.Freeze();
				}


				#region 複数選択しているタブを元に戻す
				// 現在の表示対象のものだけを選択/初期化する。
				for (int i = 0; i < allControls.dfd967856dfg.Items.Count; i++)
				{
					// 選択をVirtualizingStackPanelで制御
					if (LeftTabItem.MultiSelectedLeftItem.Contains((allControls.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString()))
					{
						// Only items still in the set are repainted and removed; once the set is
						// empty, the else branch ends the loop early. Every item in dfd967856dfg
						// must be a LeftTabItem with a non-null Tag.
						Border _Border = UIChildFinder.FindChild(allControls.dfd967856dfg.Items[i] as LeftTabItem, "LeftTabBd") as Border;

						Border topBd = UIChildFinder.FindChild(allControls.dfd967856dfg.Items[i] as LeftTabItem, "TopBdCustomTabItem") as Border;

						if (_Border != null)
						{
							_Border.Background = br;
						}

						if (topBd != null)
						{
							topBd.Opacity = 0.3;
						}

						// コレクションから該当のタブを削除します。
						LeftTabItem.MultiSelectedLeftItem.Remove((allControls.dfd967856dfg.Items[i] as LeftTabItem).Tag.ToString());
					}
					else
					{
						if (LeftTabItem.MultiSelectedLeftItem.Count == 0)
						{
							break;
						}
					}

				}


				VirtualizingLeftTabPanel virtualizingLeftTabPanel = LeftHelper.FindVirtualizingTabPanel(allControls.dfd967856dfg);

				if (virtualizingLeftTabPanel != null)
				{
					virtualizingLeftTabPanel.UpdateLayout();
				}
				#endregion 🐘END
				// Clear also drops Tags that matched no item in Items, which the loop could not
				// remove.
				LeftTabItem.MultiSelectedLeftItem.Clear();
			}
			#endregion 🍺END

			#region RightTabItemsの複数選択をクリアする🐎
			// The same reset for the right list, but this branch returns. A press that clears a
			// right-list selection therefore neither selects this tab nor changes the custom
			// selection.
			if (RightTabItem.MultiSelectedRightItem.Count > 0)
			{
				BrushConverter bc = new BrushConverter(); Brush br;
				br = (Brush)bc.ConvertFromString("#7E7F7F");// 🐘✨
				if (br.CanFreeze)
				{
					br.Freeze();
				}


				#region 複数選択しているタブを元に戻す
				// 現在の表示対象のものだけを選択/初期化する。
				for (int i = 0; i < allControls.dsfssdf34r23423.Items.Count; i++)
				{
					// 選択をVirtualizingStackPanelで制御
					if (RightTabItem.MultiSelectedRightItem.Contains((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString()))
					{
						Border _Border = UIChildFinder.FindChild(allControls.dsfssdf34r23423.Items[i] as RightTabItem, "RightTabBd") as Border;

						Border topBd = UIChildFinder.FindChild(allControls.dsfssdf34r23423.Items[i] as RightTabItem, "TopBdCustomTabItem") as Border;

						if (_Border != null)
						{
							_Border.Background = br;
						}

						if (topBd != null)
						{
							topBd.Opacity = 0.1;
						}

						// コレクションから該当のタブを削除します。
						RightTabItem.MultiSelectedRightItem.Remove((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString());
					}
					else
					{
						if (RightTabItem.MultiSelectedRightItem.Count == 0)
						{
							break;
						}
					}
				}


				VirtualizingRightTabPanel virtualizingRightTabPanel = RightHelper.FindVirtualizingTabPanel(allControls.dsfssdf34r23423);

				if (virtualizingRightTabPanel != null)
				{
					virtualizingRightTabPanel.UpdateLayout();
				}
				#endregion 🐘END
				RightTabItem.MultiSelectedRightItem.Clear();
				return;
			}
			#endregion 🍺END

			// Reached only when no right-list selection was pending. The tab is selected and
			// focused before any modifier keys are checked.
			IsSelected = true;
			Keyboard.Focus(this);


			#region 選択中のサブカテゴリを記録する
			// Writes this tab's Tag into the matching entry between fghfgh443rfgrnuy56tgh and
			// fhfg546hggfh5654gfg. A disabled tab never matches, so nothing is written;
			// prevSubCatId is not updated here.
			if (allLibs != null && allLibs.dsfoo32ro32o90s3 != null)
			{
				allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();

				for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
				{
					if (this.IsEnabled && allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
					{
						allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();

						allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg = this.Tag.ToString();

						allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fhfg546hggfh5654gfg();
						break;
					}
				}
			}
			#endregion 🍎END

			// MultiSelectedに何も入っていなければ、自身も初期化する。
			if (MultiSelectedCustomItem.Count == 0)
			{
				PrevMultiSelectedCustomTabItemID = null;
			}

			#region Check for Shift Key 🍎
			// Plain press with neither Shift nor Ctrl: the anchor is dropped. If other tabs are
			// selected and this one is not among them, all of them are repainted as unselected and
			// the set is emptied. Pressing a tab that is already in the set leaves the set as it
			// is.
			if ((!Keyboard.IsKeyDown(Key.LeftShift) &&
				!Keyboard.IsKeyDown(Key.RightShift) &&
				!Keyboard.IsKeyDown(Key.LeftCtrl) &&
				!Keyboard.IsKeyDown(Key.RightCtrl)))
			{
				PrevMultiSelectedCustomTabItemID = null;

				if (MultiSelectedCustomItem.Count == 0)
				{
					return;
				}
				// 自分が既に選択済みであるならば、
				// 何もしない。
				if (MultiSelectedCustomItem.Contains(this.Tag.ToString()))
				{
					return;
				}

				// ShiftもCtrlも押されていないならば、
				// 他のMultiSelectedCustomItemをクリアする。
				BrushConverter bc = new BrushConverter(); Brush br;
				br = (Brush)bc.ConvertFromString("#7E7F7F");// 🐘✨
				if (br.CanFreeze)
				{
					br.Freeze();
				}

				#region 複数選択しているタブを元に戻す
				// 現在の表示対象のものだけを選択/初期化する。
				for (int i = 0; i < allControls.saddasdweqwewqeqwe.Items.Count; i++)
				{
					// 選択をVirtualizingStackPanelで制御
					if (MultiSelectedCustomItem.Contains((allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString()))
					{
						Border _Border = UIChildFinder.FindChild(allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem, "Bd") as Border;

						Border topBd = UIChildFinder.FindChild(allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem, "TopBdCustomTabItem") as Border;

						if (_Border != null)
						{
							_Border.Background = br;
						}

						if (topBd != null)
						{
							topBd.Opacity = 0.1;
						}

						// コレクションから該当のタブを削除します。
						MultiSelectedCustomItem.Remove((allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString());
					}
					else
					{
						if (MultiSelectedCustomItem.Count == 0)
						{
							break;
						}
					}
				}

				CustomVirtualizingTabPanel virtualizingTabPanel = CustomTabControl.FindVirtualizingTabPanel(allControls.saddasdweqwewqeqwe);

				if (virtualizingTabPanel != null)
				{
					virtualizingTabPanel.UpdateLayout();
				}
				#endregion 🐘END
				MultiSelectedCustomItem.Clear();
				return;
			}
			#endregion 🍎END

			// Check some met the necessary preconditions
			if (e.ButtonState == MouseButtonState.Pressed)
			{
				// Marking the preview event handled also marks the bubbling press, so handlers
				// that skip handled events, including TabItem's own selection, do not run for it.
				e.Handled = true;

				#region Check for Shift Key 🍎
				// IsFlg means this tab was added alone and gets the selected look. IsFlgCtrl means
				// it was removed and gets the unselected look. Isrealcircleshape means a range was
				// added, so every selected tab is repainted and the method returns.
				bool IsFlg = false;
				bool IsFlgCtrl = false;
				bool Isrealcircleshape = false;

				// ShiftまたはCtrlが押されているかをチェックする。
				if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
				{
					DateTime data = DateTime.Now;
					// Trick: Holding down shift will cause the control to raise the mouse down event
					// repeatedly as it changes the focus.  Limit how quickly we check the selection state.
					if (PrevTime == 0)
					{
						PrevTime = data.Ticks;
					}
					else
					{
						// Ticks are 100 ns. Example: a press 1,000,000 ticks (0.1 s) after the
						// last one only updates PrevTime and returns, while one 3,000,000 ticks
						// (0.3 s) later goes on. Each dropped press also resets PrevTime, so a
						// steady run of repeats under 0.2 s keeps being dropped.
						if (TimeSpan.FromTicks(data.Ticks - PrevTime).TotalSeconds < 0.2)
						{
							PrevTime = data.Ticks;
							return;
						}
						else
						{
							PrevTime = data.Ticks;
						}
					}

					// This tab is not yet selected. Shift with Ctrl on the same side, plus an
					// anchor that is a different tab, selects a range. Ctrl alone, Shift alone, or
					// Shift and Ctrl on opposite sides add only this tab.
					if (!MultiSelectedCustomItem.Contains(this.Tag.ToString()))
					{
						if (MultiSelectedCustomItem.Count == 0)
						{
							PrevMultiSelectedCustomTabItemID = null;
						}

						// Shift+Ctrlを押されていないと範囲選択ではないから、
						// 範囲選択解除の分岐を入れる。
						if ((Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.LeftCtrl)) || (Keyboard.IsKeyDown(Key.RightShift) && Keyboard.IsKeyDown(Key.RightCtrl)))
						{
							IsFlgShift = true;

							if (PrevMultiSelectedCustomTabItemID != null && PrevMultiSelectedCustomTabItemID != this.Tag.ToString())
							{
								bool IsFlagFirst = false;
								bool IsFlagSecond = false;

								Isrealcircleshape = true;
								// Example: items A, B, C, D, E, anchor B, pressed D. At B the
								// first match sets IsFlagFirst and adds B. C is added as a tab
								// between the two. At D the second match adds D, sets IsFlagSecond
								// and breaks, so B, C and D are in the set. Tabs already in the
								// set are never added twice.
								for (int i = 0; i < allControls.saddasdweqwewqeqwe.Items.Count; i++)
								{
									// 今、クリックされたタブの一つ前にクリックされていたタブを選択
									if ((allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString() == this.Tag.ToString() ||
										(allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString() == PrevMultiSelectedCustomTabItemID)
									{
										if (IsFlagFirst == true && MultiSelectedCustomItem.Contains((allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString()) == false)
										{
											// 範囲選択されるタブの一番下
											MultiSelectedCustomItem.Add((allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString());
										}

										if (IsFlagFirst == true)
										{
											IsFlagFirst = false;
											IsFlagSecond = true;
										}
										else
										{
											IsFlagFirst = true;
										}

										if (IsFlagFirst == true && MultiSelectedCustomItem.Contains((allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString()) == false)
										{
											// 範囲選択されるタブの一番上
											MultiSelectedCustomItem.Add((allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString());
										}
									}

									if (IsFlagFirst == true && MultiSelectedCustomItem.Contains((allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString()) == false)
									{
										// タブの一番上と一番下の間のタブ
										MultiSelectedCustomItem.Add((allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString());
									}

									if (IsFlagSecond == true)
									{
										// 最終ループ
										break;
									}
								}

							}
							else
							{
								// No anchor, or the anchor is this tab: only this tab is added,
								// and IsFlg repaints it below.
								if (MultiSelectedCustomItem.Contains(this.Tag.ToString()) == false)
								{
									// 合致しているものがなければ、Addする。
									MultiSelectedCustomItem.Add(this.Tag.ToString());
								}

								IsFlg = true;
							}

							// シフトが押されているならば、PrevMultiSelectedCustomTabItemIDを更新する。
							PrevMultiSelectedCustomTabItemID = this.Tag.ToString();

						}
						else
						{
							// もうPrevMultiSelectedCustomTabItemIDは使わないから、キャッシュを初期化する。
							PrevMultiSelectedCustomTabItemID = null;


							if (MultiSelectedCustomItem.Contains(this.Tag.ToString()) == false)
							{
								// 合致しているものがなければ、Addする。
								MultiSelectedCustomItem.Add(this.Tag.ToString());
							}

							IsFlg = true;
						}
					}
					else
					{
						// This tab is already selected. Same-side Shift+Ctrl with a different
						// anchor adds the range up to this tab and keeps this tab selected. Any
						// other combination clears the anchor, and the step below removes this
						// tab.
						if ((Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.LeftCtrl)) || (Keyboard.IsKeyDown(Key.RightShift) && Keyboard.IsKeyDown(Key.RightCtrl)))
						{
							IsFlgShift = true;

							if (PrevMultiSelectedCustomTabItemID != null && PrevMultiSelectedCustomTabItemID != this.Tag.ToString())
							{
								bool IsFlagFirst = false;
								bool IsFlagSecond = false;

								Isrealcircleshape = true;
								for (int i = 0; i < allControls.saddasdweqwewqeqwe.Items.Count; i++)
								{
									// 今、クリックされたタブの一つ前にクリックされていたタブを選択
									if ((allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString() == this.Tag.ToString() ||
										(allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString() == PrevMultiSelectedCustomTabItemID)
									{
										if (IsFlagFirst == true && MultiSelectedCustomItem.Contains((allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString()) == false)
										{
											// 範囲選択されるタブの一番下
											MultiSelectedCustomItem.Add((allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString());
										}

										if (IsFlagFirst == true)
										{
											IsFlagFirst = false;
											IsFlagSecond = true;
										}
										else
										{
											IsFlagFirst = true;
										}

										if (IsFlagFirst == true && MultiSelectedCustomItem.Contains((allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString()) == false)
										{
											// 範囲選択されるタブの一番上
											MultiSelectedCustomItem.Add((allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString());
										}
									}

									if (IsFlagFirst == true && MultiSelectedCustomItem.Contains((allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString()) == false)
									{
										// タブの一番上と一番下の間であり、未選択なタブ
										MultiSelectedCustomItem.Add((allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString());
									}

									if (IsFlagSecond == true)
									{
										// 最終ループ
										break;
									}
								}
							}

							// シフトが押されているならば、PrevMultiSelectedCustomTabItemIDを更新する。
							PrevMultiSelectedCustomTabItemID = this.Tag.ToString();

						}
						else
						{
							// もうPrevMultiSelectedCustomTabItemIDは使わないから、キャッシュを初期化する。
							PrevMultiSelectedCustomTabItemID = null;
						}

						// 範囲選択でなければ、クリックされたタブの選択を解除する。
						if (!IsFlgShift)
						{
							// Only a Ctrl-style press removes the tab; IsFlgCtrl then triggers the
							// unselected repaint.
							if (MultiSelectedCustomItem.Contains(this.Tag.ToString()))
							{
								// 押されたものだけの選択解除
								MultiSelectedCustomItem.Remove(this.Tag.ToString());

								IsFlgCtrl = true;
							}
						}
					}
				}

				// Rebuilds the set in the order of the tab control's items. Example: the set [D,
				// B] over items A to E finds B at index 1 and D at index 3, which gives [B, D].
				// The set is replaced only if every Tag matched an item; otherwise its old order
				// stays.
				if (allControls.saddasdweqwewqeqwe != null)
				{
					// 選択済みのタグをタブの表示順に並べ直す。
					List<string> IsSelectedTags = new List<string>(MultiSelectedCustomItem);

					List<string> IsNotSelectedTags = new List<string>();

					for (int i = 0; i < allControls.saddasdweqwewqeqwe.Items.Count; i++)
					{
						for (int k = 0; k < IsSelectedTags.Count; k++)
						{
							// Tagを比較して同じならば
							if ((allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString() == IsSelectedTags[k])
							{
								IsNotSelectedTags.Add(IsSelectedTags[k]);
								// Selectedの方を削除
								IsSelectedTags.RemoveAt(k);
								break;
							}
						}

						// Selectedの方がもうなくなったらbreak
						if (IsSelectedTags.Count == 0)
						{
							break;
						}
					}

					// 全て見つかった時だけ並べ直した順序で置き換える。
					if (IsNotSelectedTags.Count == MultiSelectedCustomItem.Count)
					{
						MultiSelectedCustomItem.Clear();

						MultiSelectedCustomItem.AddRange(IsNotSelectedTags);
					}
				}

				// For a range, every item whose Tag is in the set gets the selected brush, and the
				// method returns so the single-tab repaint below is skipped.
				if (Isrealcircleshape)
				{
					if (allControls.saddasdweqwewqeqwe == null)
					{
						return;
					}

					// 現在の表示対象のものだけを選択する。
					BrushConverter bc = new BrushConverter(); Brush br;
					br = (Brush)bc.ConvertFromString("#748085");// アクティブ🐘✨


					for (int i = 0; i < allControls.saddasdweqwewqeqwe.Items.Count; i++)
					{
						// 選択をVirtualizingStackPanelで制御
						if (MultiSelectedCustomItem.Contains((allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString()))
						{
							Border _Border = UIChildFinder.FindChild(allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem, "Bd") as Border;

							Border topBd = UIChildFinder.FindChild(allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem, "TopBdCustomTabItem") as Border;

							if (_Border != null)
							{
								_Border.Background = br;
							}

							if (topBd != null)
							{
								topBd.Opacity = 0.05;
							}
						}
					}
					return;
				}

				#endregion 🍺END

				// The single-tab paths repaint only this tab: IsFlg uses the selected brush with
				// topBd opacity 0.05, and IsFlgCtrl uses the unselected brush with 0.3.
				if (IsFlg)
				{
					#region クリックしている⭐
					BrushConverter bc = new BrushConverter();
					Brush br = (Brush)bc.ConvertFromString("#748085");
					Border _Border = UIChildFinder.FindChild(this, "Bd") as Border;

					Border topBd = UIChildFinder.FindChild(this, "TopBdCustomTabItem") as Border;

					if (_Border != null)
					{
						_Border.Background = br;
					}

					if (topBd != null)
					{
						topBd.Opacity = 0.05;
					}

					#endregion 🍺END
				}
				else if (IsFlgCtrl)
				{
					#region クリックしていない⭐
					BrushConverter bc = new BrushConverter();
					Brush br = (Brush)bc.ConvertFromString("#7E7F7F");// 🐘✨
					Border _Border = UIChildFinder.FindChild(this, "Bd") as Border;

					Border topBd = UIChildFinder.FindChild(this, "TopBdCustomTabItem") as Border;

					if (_Border != null)
					{
						_Border.Background = br;
					}

					if (topBd != null)
					{
						topBd.Opacity = 0.3;
					}

					#endregion 🍺END
				}
			}
		}

		/// <summary>
		/// Complements the press handler. The press writes the Tag only for enabled tabs, while
		/// this write runs whenever the Tag differs from prevSubCatId and does not check IsEnabled.
		/// </summary>
		private void CustomTabItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			#region 選択中のサブカテゴリを記録する
			// Runs only once a previous subcategory was loaded and the click is on a different
			// tab. The entry is loaded, takes this tab as its subcategory and is saved again.
			if (prevSubCatId != null && this.Tag.ToString() != prevSubCatId)
			{
				if (allLibs != null && allLibs.dsfoo32ro32o90s3 != null)
				{
					allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();

					// This is updated before the scan, so it changes even when no entry matches,
					// and a later release on the same tab writes nothing.
					prevSubCatId = this.Tag.ToString();

					for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
					{
						if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
						{
							allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
							allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg = prevSubCatId;
							allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fhfg546hggfh5654gfg();
							break;
						}
					}
				}
			}
			#endregion 🍎END
		}

		#region 編集用のAdornerを削除するコード🐎
		/// <summary>
		/// Finds the TextBlock child whose name is this tab's Tag and removes only the
		/// CustomEditableTextBoxAdorner instances on it. Both fields are reset to null even when
		/// nothing was found, so a later edit must set adornerLayer again.
		/// </summary>
		public void RemoveAdorner()
		{
			TextBlock _TextBlock = UIChildFinder.FindChild(this, this.Tag.ToString()) as TextBlock;

			if (_TextBlock != null && adornerLayer != null)
			{
				// GetAdorners returns null when the TextBlock has no adorners, which is why the
				// result is checked before the loop.
				Adorner[] _Adorners = adornerLayer.GetAdorners(_TextBlock);

				if (_Adorners != null)
				{
					// The returned array is a snapshot, so removing adorners from the layer inside
					// the loop does not disturb the iteration.
					foreach (Adorner _Adorner in _Adorners)
					{
						if (_Adorner is CustomEditableTextBoxAdorner)
						{
							adornerLayer.Remove(_Adorner);
						}
					}
				}
			}

			adornerLayer = null;
			editableTextBlockAdorner = null;
		}
		#endregion 🍺END
	}
}
