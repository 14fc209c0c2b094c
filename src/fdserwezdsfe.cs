/*
 * Keeps three lists of tab controls (custom, left and right) and makes one control in each list
 * the active one, matched by the string in its Tag. Each list has a string property whose setter
 * finds the control whose Tag equals the new key, raises it to Z-index 9999, enables it, and hides
 * the first other visible control in that list. Each list also has a control property whose getter
 * returns the active control and redoes that switch if the stored index no longer matches the key.
 * Every non-null key also restarts a shared 0.2-second DispatcherTimer, whose Tick handler does
 * the follow-up work. When the settings-loaded event fires, the main window's allLibs is picked up
 * and then erewrwerwerwe is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using SyleVia.BookData;
using SyleVia.Controls;
using SyleVia.Interface.Tab;
using SyleVia.Tab.Left;
using SyleVia.Tab.Right;

namespace SyleVia {
	public partial class fdserwezdsfe {
		#region private ReSharper
		/// <summary>
		/// Stays null until LoadAllCats finds that the application's main window is a mainWindow;
		/// after that it is never replaced.
		/// </summary>
		private adsdsae21q323 sf4ewrasdf4e;
		/// <summary>
		/// Index in dfgdf345435 of the active custom control; the custom getter and the null branch
		/// of the setter index the list with it directly, so it must stay in range.
		/// </summary>
		public int dsfsfsrewe545;
		/// <summary>
		/// Active custom key; it changes only when a control with a matching Tag is found, or when
		/// null is assigned.
		/// </summary>
		public string rtwe657456fgdfdg;
		/// <summary>
		/// Index in sfsf3werwerew of the active left control, kept under the same rules as
		/// dsfsfsrewe545.
		/// </summary>
		public int dfdsi7656;
		/// <summary>
		/// Active left key, set only on a Tag match or on null.
		/// </summary>
		public string dsfsdf4r3w65453fgdf;
		/// <summary>
		/// Index in sfdsagrtytrytr of the active right control.
		/// </summary>
		private int dsfsdf3rwqevccvhbrt;
		/// <summary>
		/// Active right key, set only on a Tag match or on null.
		/// </summary>
		private string dsfsdfds;
		/// <summary>
		/// The right setter shifts these two keys before each change: ghgf3434fddsf86 takes the key
		/// being replaced, and dfsdf45435 takes the one before that.
		/// </summary>
		private string dfsdf45435;
		private string ghgf3434fddsf86;
		public int sdfsadrf4rwe;
		public string dsfsdaf34324;
		/// <summary>
		/// Each control is matched by its Tag as a string; the controls stack in a shared panel,
		/// and only the active one is visible and hit-testable.
		/// </summary>
		public List<LeftTabControl> sfsf3werwerew = new List<LeftTabControl>();
		public List<RightTabControl> sfdsagrtytrytr = new List<RightTabControl>();
		public List<CustomTabControl> dfgdf345435 = new List<CustomTabControl>();
		public List<BookControl> sfsdrfsdfrerewr = new List<BookControl>();
		public bool IsFirstTimeLoadLeftTopTabControl = true;

		public List<string> erwerwer3423 = new List<string>();
		public List<string> dsfsf34r23423 = new List<string>();
		public List<string> dsfsdf34df5456sd = new List<string>();
		public List<string> sdfsaf3r234 = new List<string>();

		public List<BackgroundWorker> edfssdfrqwer = new List<BackgroundWorker>();
		public List<BackgroundWorker> dfsdfsdf = new List<BackgroundWorker>();

		public List<BackgroundWorker> fgxcvu6u5434 = new List<BackgroundWorker>();
		public List<BackgroundWorker> sadas3434543 = new List<BackgroundWorker>();
		public int edrfr3w34 = 10;
		private List<int> dsfsf3423 = new List<int>();
		private Hashtable dfgdsfdsfg65445 = new Hashtable();


		private List<int> dfsdf3r = new List<int>();
		private Hashtable dfsdefdsrwe = new Hashtable();


		private List<int> dsfsd543r234 = new List<int>();
		private Hashtable dsfsdf34123576456 = new Hashtable();


		private List<int> dsfsdf45345 = new List<int>();
		private Hashtable dsfsd45663454534 = new Hashtable();
		/// <summary>
		/// dsfsdf3423dfdg, dfsdf3224gj566453 and dfsdfsdf3e3 receive every non-null key given to
		/// the left, custom and right setters, even when no control matches, so they can differ
		/// from the active keys.
		/// </summary>
		private string dsfsdf3423dfdg;
		private string dfsdf3224gj566453;
		private string dfsdfsdf3e3;
		private string sdfsdf34234vf;
		/// <summary>
		/// Reset to 0 each time one of the setters starts the timer.
		/// </summary>
		private int EntryCounter;
		private int sdasd2343fgsdf = 6;
		private int defd242342342 = 8;
		/// <summary>
		/// One timer is shared by all three setters and is created by whichever setter runs first.
		/// </summary>
		public DispatcherTimer UpDateLeftCustomRightTabSelectedItemsTimer;
		#endregion
		public fdserwezdsfe() {
			// No work is done here; loading waits until the settings manager raises its loaded
			// event.
			jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.bncjhh388djjj34328usf3s += SettingsManager_SettingManagerLoaded;
		}

		private void SettingsManager_SettingManagerLoaded(object sender, EventArgs e) {
			// LoadAllCats runs first, so sf4ewrasdf4e is available when erewrwerwerwe runs.
			LoadAllCats();
			erewrwerwerwe();
		}

		public void LoadAllCats() {
			// The null check makes repeated calls cheap, and a failed lookup is tried again on the
			// next call.
			if(sf4ewrasdf4e == null) {
				// If the main window is missing or of another type, the field stays null.
				if(Application.Current.MainWindow is mainWindow) {
					sf4ewrasdf4e = (Application.Current.MainWindow as mainWindow).allLibs;
				}
			}
		}

		public string sada5643543 {
			get => rtwe657456fgdfdg;
			// A non-null key activates the matching control, while null clears the current control
			// and keeps it shown.
			set {
				if(value != null) {
					int i2;
					for(i2 = 0; i2 < dfgdf345435.Count; i2++) {
						// The explicit (string) cast requires each Tag here to be null or a
						// string, since any other type throws InvalidCastException.
						if(dfgdf345435[i2].Tag != null && (string)dfgdf345435[i2].Tag == value) {
							rtwe657456fgdfdg = value;
							dfgdf345435[i2].IsHitTestVisible = true;
							dfgdf345435[i2].IsEnabled = true;
							dfgdf345435[i2].Visibility = Visibility.Visible;
							// Z-index 9999 against 1 for the hidden control keeps the active
							// control on top in their shared panel.
							Panel.SetZIndex(dfgdf345435[i2], 9999);
							dsfsfsrewe545 = i2;
							int i;

							// Hides only the first other visible control it finds, then stops.
							for(i = 0; i < dfgdf345435.Count; i++) {
								if(dfgdf345435[i].Visibility == Visibility.Visible && i != dsfsfsrewe545) {
									dfgdf345435[i].IsHitTestVisible = false;
									dfgdf345435[i].IsEnabled = false;
									dfgdf345435[i].ContextMenu = null;
									dfgdf345435[i].Visibility = Visibility.Hidden;
									Panel.SetZIndex(dfgdf345435[i], 1);
									break;
								}
							}

							break;
						}
					}

					// Stored outside the match loop, so an unknown key is still recorded while the
					// previous control stays active.
					dfsdf3224gj566453 = value;
					if(UpDateLeftCustomRightTabSelectedItemsTimer == null) {
						UpDateLeftCustomRightTabSelectedItemsTimer = new DispatcherTimer();
						// The timer is created once with a 0.2-second interval, and its Tick
						// handler is attached only once.
						UpDateLeftCustomRightTabSelectedItemsTimer.Interval = TimeSpan.FromSeconds(.2);
						UpDateLeftCustomRightTabSelectedItemsTimer.Tick += UpDateLeftCustomRightTabSelectedItemsTimer_Tick;
					}

					if(UpDateLeftCustomRightTabSelectedItemsTimer != null)
						if(!UpDateLeftCustomRightTabSelectedItemsTimer.IsEnabled) {
							EntryCounter = 0;
							UpDateLeftCustomRightTabSelectedItemsTimer.IsEnabled = true;
							UpDateLeftCustomRightTabSelectedItemsTimer.Start();
						}
				} else {
					// The null branch empties the current control in place: its Tag is cleared so
					// no key matches it any longer, and its items are removed.
					rtwe657456fgdfdg = value;
					if(dfgdf345435[dsfsfsrewe545] != null) {
						dfgdf345435[dsfsfsrewe545].IsHitTestVisible = true;
						dfgdf345435[dsfsfsrewe545].IsEnabled = true;
						dfgdf345435[dsfsfsrewe545].Tag = null;
						dfgdf345435[dsfsfsrewe545].IsWorkingOnBackgroundUI = false;
						// IsWorkingOnData is true only while Items.Clear runs and is false again
						// right after.
						dfgdf345435[dsfsfsrewe545].IsWorkingOnData = true;
						dfgdf345435[dsfsfsrewe545].Items.Clear();
						dfgdf345435[dsfsfsrewe545].IsWorkingOnData = false;
						dfgdf345435[dsfsfsrewe545].Visibility = Visibility.Visible;
						Panel.SetZIndex(dfgdf345435[dsfsfsrewe545], 9999);
						int i;

						for(i = 0; i < dfgdf345435.Count; i++) {
							if(dfgdf345435[i].Visibility == Visibility.Visible && i != dsfsfsrewe545) {
								dfgdf345435[i].IsHitTestVisible = false;
								dfgdf345435[i].IsEnabled = false;
								dfgdf345435[i].Visibility = Visibility.Hidden;
								Panel.SetZIndex(dfgdf345435[i], 1);
								break;
							}
						}
					}
				}
			}
		}

		public CustomTabControl saddasdweqwewqeqwe {
			// Returns null for an empty list; otherwise it returns the control for the current
			// key, or failing that, the control at the stored index.
			get {
				if(dfgdf345435.Count == 0) return null;

				if(sada5643543 != null) {
					// When the stored index still points at the control for the current key, it is
					// returned with no change to visibility.
					if(dfgdf345435[dsfsfsrewe545].Tag != null && dfgdf345435[dsfsfsrewe545].Tag.ToString() == sada5643543) {
						return dfgdf345435[dsfsfsrewe545];
					}

					if(sada5643543 != null) {
						int i2;

						for(i2 = 0; i2 < dfgdf345435.Count; i2++) {
							// The index is out of step with the key, so the matching control is
							// activated and the index is moved to it, as the setter does.
							if(dfgdf345435[i2].Tag != null && dfgdf345435[i2].Tag.ToString() == sada5643543) {
								dfgdf345435[i2].IsHitTestVisible = true;
								dfgdf345435[i2].IsEnabled = true;
								dfgdf345435[i2].Visibility = Visibility.Visible;
								Panel.SetZIndex(dfgdf345435[i2], 9999);
								dsfsfsrewe545 = i2;
								int i;

								for(i = 0; i < dfgdf345435.Count; i++) {
									if(dfgdf345435[i].Visibility == Visibility.Visible && i != dsfsfsrewe545) {
										dfgdf345435[i].IsHitTestVisible = false;
										dfgdf345435[i].IsEnabled = false;
										dfgdf345435[i].ContextMenu = null;
										dfgdf345435[i].Visibility = Visibility.Hidden;
										Panel.SetZIndex(dfgdf345435[i], 1);
										break;
									}
								}

								return dfgdf345435[i2];
							}
						}
					}
				}

				// Reached when the key is null or no Tag matches; the control at the stored index
				// is shown again if it was hidden, and then returned.
				if(dfgdf345435[dsfsfsrewe545] != null) {
					if(dfgdf345435[dsfsfsrewe545].Visibility != Visibility.Visible) {
						dfgdf345435[dsfsfsrewe545].IsHitTestVisible = true;
						dfgdf345435[dsfsfsrewe545].IsEnabled = true;
						dfgdf345435[dsfsfsrewe545].Visibility = Visibility.Visible;
						Panel.SetZIndex(dfgdf345435[dsfsfsrewe545], 9999);
					}

					return dfgdf345435[dsfsfsrewe545];
				}

				return null;
			}
		}


		public string xfsdfbngrteer {
			get => dsfsdf4r3w65453fgdf;
			// Works like the custom key setter, but on sfsf3werwerew, dfdsi7656 and
			// dsfsdf3423dfdg.
			set {
				if(value != null) {
					int i2;
					for(i2 = 0; i2 < sfsf3werwerew.Count; i2++) {
						// The same explicit string cast is used, so each left Tag must be null or
						// a string.
						if(sfsf3werwerew[i2].Tag != null && (string)sfsf3werwerew[i2].Tag == value) {
							dsfsdf4r3w65453fgdf = value;
							sfsf3werwerew[i2].IsHitTestVisible = true;
							sfsf3werwerew[i2].IsEnabled = true;
							sfsf3werwerew[i2].Visibility = Visibility.Visible;
							Panel.SetZIndex(sfsf3werwerew[i2], 9999);
							dfdsi7656 = i2;
							int i;

							for(i = 0; i < sfsf3werwerew.Count; i++) {
								if(sfsf3werwerew[i].Visibility == Visibility.Visible && i != dfdsi7656) {
									sfsf3werwerew[i].IsHitTestVisible = false;
									sfsf3werwerew[i].IsEnabled = false;
									sfsf3werwerew[i].ContextMenu = null;
									sfsf3werwerew[i].Visibility = Visibility.Hidden;
									Panel.SetZIndex(sfsf3werwerew[i],1);
									break;
								}
							}

							break;
						}
					}

					dsfsdf3423dfdg = value;
					if(UpDateLeftCustomRightTabSelectedItemsTimer == null) {
						UpDateLeftCustomRightTabSelectedItemsTimer = new DispatcherTimer();
						UpDateLeftCustomRightTabSelectedItemsTimer.Interval = TimeSpan.FromSeconds(.2);
						UpDateLeftCustomRightTabSelectedItemsTimer.Tick += UpDateLeftCustomRightTabSelectedItemsTimer_Tick;
					}

					if(UpDateLeftCustomRightTabSelectedItemsTimer != null)
						if(!UpDateLeftCustomRightTabSelectedItemsTimer.IsEnabled) {
							EntryCounter = 0;
							UpDateLeftCustomRightTabSelectedItemsTimer.IsEnabled = true;
							UpDateLeftCustomRightTabSelectedItemsTimer.Start();
						}
				} else {
					dsfsdf4r3w65453fgdf = value;
					if(sfsf3werwerew[dfdsi7656] != null) {
						sfsf3werwerew[dfdsi7656].IsHitTestVisible = true;
						sfsf3werwerew[dfdsi7656].IsEnabled = true;
						sfsf3werwerew[dfdsi7656].Tag = null;
						sfsf3werwerew[dfdsi7656].IsWorkingOnBackgroundUI = false;
						sfsf3werwerew[dfdsi7656].IsWorkingOnData = true;
						sfsf3werwerew[dfdsi7656].Items.Clear();
						sfsf3werwerew[dfdsi7656].IsWorkingOnData = false;
						sfsf3werwerew[dfdsi7656].Visibility = Visibility.Visible;
						Panel.SetZIndex(sfsf3werwerew[dfdsi7656], 9999);
						int i;

						for(i = 0; i < sfsf3werwerew.Count; i++) {
							if(sfsf3werwerew[i].Visibility == Visibility.Visible && i != dfdsi7656) {
								sfsf3werwerew[i].IsHitTestVisible = false;
								sfsf3werwerew[i].IsEnabled = false;
								sfsf3werwerew[i].ContextMenu = null;
								sfsf3werwerew[i].Visibility = Visibility.Hidden;
								Panel.SetZIndex(sfsf3werwerew[i], 1);
								break;
							}
						}
					}
				}
			}
		}

		public LeftTabControl dfd967856dfg {
			// Works like the custom control getter, but on the left list and dfdsi7656.
			get {
				if(sfsf3werwerew.Count == 0) return null;

				if(xfsdfbngrteer != null) {
					if(sfsf3werwerew[dfdsi7656].Tag != null && sfsf3werwerew[dfdsi7656].Tag.ToString() == xfsdfbngrteer) {
						return sfsf3werwerew[dfdsi7656];
					}

					if(xfsdfbngrteer != null) {
						int i2;

						for(i2 = 0; i2 < sfsf3werwerew.Count; i2++) {
							if(sfsf3werwerew[i2].Tag != null && sfsf3werwerew[i2].Tag.ToString() == xfsdfbngrteer) {
								sfsf3werwerew[i2].IsHitTestVisible = true;
								sfsf3werwerew[i2].IsEnabled = true;
								sfsf3werwerew[i2].Visibility = Visibility.Visible;
								Panel.SetZIndex(sfsf3werwerew[i2], 9999);
								dfdsi7656 = i2;
								int i;

								for(i = 0; i < sfsf3werwerew.Count; i++) {
									if(sfsf3werwerew[i].Visibility == Visibility.Visible && i != dfdsi7656) {
										sfsf3werwerew[i].IsHitTestVisible = false;
										sfsf3werwerew[i].IsEnabled = false;
										sfsf3werwerew[i].ContextMenu = null;
										sfsf3werwerew[i].Visibility = Visibility.Hidden;
										Panel.SetZIndex(sfsf3werwerew[i],1);
										break;
									}
								}

								return sfsf3werwerew[i2];
							}
						}
					}
				}

				if(sfsf3werwerew[dfdsi7656] != null) {
					if(sfsf3werwerew[dfdsi7656].Visibility != Visibility.Visible) {
						sfsf3werwerew[dfdsi7656].IsHitTestVisible = true;
						sfsf3werwerew[dfdsi7656].IsEnabled = true;
						sfsf3werwerew[dfdsi7656].Visibility = Visibility.Visible;
						Panel.SetZIndex(sfsf3werwerew[dfdsi7656],9999);
					}

					return sfsf3werwerew[dfdsi7656];
				}

				return null;
			}
		}


		public string dsfds86745vbcvcx {
			get => dsfsdfds;
			set {
				// Example: with the active key A, ghgf3434fddsf86 null, and B assigned, dfsdf45435
				// becomes null and ghgf3434fddsf86 becomes A. Then assigning C makes dfsdf45435 A
				// and ghgf3434fddsf86 B. The shift runs even when the new key matches nothing.
				if(ghgf3434fddsf86 != dsfsdfds) {
					dfsdf45435 = ghgf3434fddsf86;
					ghgf3434fddsf86 = dsfsdfds;
				}

				if(value != null) {
					int i2;
					for(i2 = 0; i2 < sfdsagrtytrytr.Count; i2++) {
						// Uses Tag.ToString() rather than a cast, so right-hand Tags of any type
						// are compared by their text.
						if(sfdsagrtytrytr[i2].Tag != null && sfdsagrtytrytr[i2].Tag.ToString() == value) {
							dsfsdfds = value;
							sfdsagrtytrytr[i2].Visibility = Visibility.Visible;
							sfdsagrtytrytr[i2].IsEnabled = true;
							sfdsagrtytrytr[i2].IsHitTestVisible = true;
							Panel.SetZIndex(sfdsagrtytrytr[i2],9999);
							dsfsdf3rwqevccvhbrt = i2;
							int i;

							for(i = 0; i < sfdsagrtytrytr.Count; i++) {
								// Unlike the other lists, a control here counts as active if it is
								// enabled or visible, so an enabled but hidden control is also
								// turned off.
								if(sfdsagrtytrytr[i].IsEnabled || sfdsagrtytrytr[i].Visibility == Visibility.Visible) {
									if(i != dsfsdf3rwqevccvhbrt) {
										sfdsagrtytrytr[i].Visibility = Visibility.Hidden;
										sfdsagrtytrytr[i].IsEnabled = false;
										sfdsagrtytrytr[i].ContextMenu = null;
										sfdsagrtytrytr[i].IsHitTestVisible = false;
										Panel.SetZIndex(sfdsagrtytrytr[i],1);
										break;
									}
								}
							}

							break;
						}
					}

					// The right key is recorded and starts the timer just as the custom and left
					// keys do.
					dfsdfsdf3e3 = value;
					if(UpDateLeftCustomRightTabSelectedItemsTimer == null) {
						UpDateLeftCustomRightTabSelectedItemsTimer = new DispatcherTimer();
						UpDateLeftCustomRightTabSelectedItemsTimer.Interval = TimeSpan.FromSeconds(.2);
						UpDateLeftCustomRightTabSelectedItemsTimer.Tick += UpDateLeftCustomRightTabSelectedItemsTimer_Tick;
					}

					if(UpDateLeftCustomRightTabSelectedItemsTimer != null)
						if(!UpDateLeftCustomRightTabSelectedItemsTimer.IsEnabled) {
							EntryCounter = 0;
							UpDateLeftCustomRightTabSelectedItemsTimer.IsEnabled = true;
							UpDateLeftCustomRightTabSelectedItemsTimer.Start();
						}
				} else {
					// Clears the right control at the stored index in place, as the custom null
					// branch does.
					dsfsdfds = value;
					if(sfdsagrtytrytr[dsfsdf3rwqevccvhbrt] != null) {
						sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].IsHitTestVisible = true;
						sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].IsEnabled = true;
						sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].Tag = null;
						sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].IsWorkingOnBackgroundUI = false;
						sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].IsWorkingOnData = true;
						sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].Items.Clear();
						sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].IsWorkingOnData = false;
						sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].Visibility = Visibility.Visible;
						Panel.SetZIndex(sfdsagrtytrytr[dsfsdf3rwqevccvhbrt],9999);
						int i;

						for(i = 0; i < sfdsagrtytrytr.Count; i++) {
							if(sfdsagrtytrytr[i].Visibility == Visibility.Visible && i != dsfsdf3rwqevccvhbrt) {
								sfdsagrtytrytr[i].IsHitTestVisible = false;
								sfdsagrtytrytr[i].IsEnabled = false;
								sfdsagrtytrytr[i].ContextMenu = null;
								sfdsagrtytrytr[i].Visibility = Visibility.Hidden;
								Panel.SetZIndex(sfdsagrtytrytr[i],1);
								break;
							}
						}
					}
				}
			}
		}


		public RightTabControl dsfssdf34r23423 {
			// Works like the custom control getter, but on the right list and dsfsdf3rwqevccvhbrt,
			// with Tags compared as text.
			get {
				if(sfdsagrtytrytr.Count == 0) return null;

				if(dsfds86745vbcvcx != null) {
					if(sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].Tag != null && sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].Tag.ToString() == dsfds86745vbcvcx) {
						return sfdsagrtytrytr[dsfsdf3rwqevccvhbrt];
					}

					if(dsfds86745vbcvcx != null) {
						int i2;

						for(i2 = 0; i2 < sfdsagrtytrytr.Count; i2++) {
							if(sfdsagrtytrytr[i2].Tag != null && sfdsagrtytrytr[i2].Tag.ToString() == dsfds86745vbcvcx) {
								sfdsagrtytrytr[i2].IsHitTestVisible = true;
								sfdsagrtytrytr[i2].IsEnabled = true;
								sfdsagrtytrytr[i2].Visibility = Visibility.Visible;
								Panel.SetZIndex(sfdsagrtytrytr[i2],9999);
								dsfsdf3rwqevccvhbrt = i2;
								int i;

								for(i = 0; i < sfdsagrtytrytr.Count; i++) {
									if(sfdsagrtytrytr[i].Visibility == Visibility.Visible && i != dsfsdf3rwqevccvhbrt) {
										sfdsagrtytrytr[i].IsHitTestVisible = false;
										sfdsagrtytrytr[i].IsEnabled = false;
										sfdsagrtytrytr[i].ContextMenu = null;
										sfdsagrtytrytr[i].Visibility = Visibility.Hidden;
										Panel.SetZIndex(sfdsagrtytrytr[i],1);
										break;
									}
								}

								return sfdsagrtytrytr[i2];
							}
						}
					}
				}

				// With no key or no match, this returns the control at the stored index and shows
				// it again if it was hidden.
				if(sfdsagrtytrytr[dsfsdf3rwqevccvhbrt] != null) {
					if(sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].Visibility != Visibility.Visible) {
						sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].IsHitTestVisible = true;
						sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].IsEnabled = true;
						sfdsagrtytrytr[dsfsdf3rwqevccvhbrt].Visibility = Visibility.Visible;
						Panel.SetZIndex(sfdsagrtytrytr[dsfsdf3rwqevccvhbrt],9999);
					}

					return sfdsagrtytrytr[dsfsdf3rwqevccvhbrt];
				}

				return null;
			}
		}
	}
}
