/*
 * Undoes and redoes the import of a book entry on a page by swapping two dfsdfderew objects that
 * share one dsf3r3d id in that page's sdf34dsfsd list. Undo and Redo walk allLibs the same way:
 * book by dsfsfsdf, then index by adfs234dfsdfd, then page by fdgs4dfgdfg, then entry by dsf3r3d,
 * selecting each level as current and loading it when its flag is false. Undo puts the stored
 * UndoBook into the list, keeps the replaced entry in RedoBook and queues removal of that entry's
 * file, folder and search data. Redo reads RedoBook, so it needs an earlier Undo; it puts RedoBook
 * back, drops the pending removals and re-queues it for import. Both then refresh the right panel
 * and finish with sfajk3j249ifsokk3jkd9fisfs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyleVia.Controls {
	/// <summary>
	/// Holds two objects with the same dsf3r3d id; the stack's Undo and Redo move one out of the
	/// page list and the other in.
	/// </summary>
	public class ImportUntitledBookCommandItem : FileCommandItem {
		/// <summary>
		/// Object passed to the constructor; Undo adds it to the page list and Redo sets its flags
		/// again and calls asfdsajiu32488dsfjij3i4j238udsfu32423df on it.
		/// </summary>
		SyleVia.BookData.dfsdfderew UndoBook;
		/// <summary>
		/// Null until Undo runs; Undo stores the entry it takes out of the page list here, and Redo
		/// takes every id from it.
		/// </summary>
		SyleVia.BookData.dfsdfderew RedoBook;
		public int PosInt = 0;
		/// <summary>
		/// Sets fgfdgdfgfd, dfgdffdlgfdpp32mrbvcomo4er and afdano9o32i4dgfoo32423odfs to true on bk
		/// before storing it; Undo later sets the first and third back to false.
		/// </summary>
		public ImportUntitledBookCommandItem(FileCommandStack commandStack, SyleVia.BookData.dfsdfderew bk)
			: base(commandStack) {
			bk.fgfdgdfgfd = true;
			bk.dfgdffdlgfdpp32mrbvcomo4er = true;
			this.UndoBook = bk;
			UndoBook.afdano9o32i4dgfoo32423odfs = true;
			RedoHint = SyleVia.Resources.Languages.Strings.RedoFileImport;
			UndoHint = SyleVia.Resources.Languages.Strings.UndoFileImport;
		}

		/// <summary>
		/// Returns false whatever newitem is, so no later command is merged into this one.
		/// </summary>
		public override bool Merge(FileCommandItem newitem) {
			return false;
		}

		/// <summary>
		/// Does nothing without a command stack; otherwise walks allLibs to the page holding
		/// UndoBook's id and swaps entries there.
		/// </summary>
		public override void Undo() {
			if (_commandStack != null) {
				string BookID = null;
				string IndexID = null;
				string PageID = null;
				string paraID = null;
				string execuId = null;
				int ExecuLineIndex = 0;
				// If UndoBook, the main window or allLibs is missing, the walk and the panel
				// refresh are skipped, but sfajk3j249ifsokk3jkd9fisfs at the end still runs.
				if (UndoBook != null && (App.Current.MainWindow as mainWindow) != null && (App.Current.MainWindow as mainWindow).allLibs != null) {
					SyleVia.BookData.adsdsae21q323 AllBooks = (App.Current.MainWindow as mainWindow).allLibs;
					BookID = UndoBook.fgfdgdfgfddf;
					IndexID = UndoBook.ghjntytyertre;
					PageID = UndoBook.ghfghfg545;
					paraID = UndoBook.dsf3r3d;
					fdserwezdsfe ucRightPanel = (App.Current.MainWindow as mainWindow).allControls;
					// Unlike the guard above, this returns before the final
					// sfajk3j249ifsokk3jkd9fisfs call when any id or allControls is null.
					if (BookID == null || IndexID == null || PageID == null || ucRightPanel == null) {
						return;
					}
					for (int i = 0; i < AllBooks.sdfer3wer.Count; i++) {
						if (AllBooks.sdfer3wer[i].dsfsfsdf == BookID) {
							// Loads the book through kjfgh34fgdhhgf only when sdfsdfsd is false,
							// so its index list is filled before it is searched below.
							if (!AllBooks.sdfer3wer[i].sdfsdfsd) {
								AllBooks.sdfer3wer[i].kjfgh34fgdhhgf();
							}
							// The current book id is set before dsfaszxcv232dsd runs; the index
							// and page levels below follow the same order.
							AllBooks.sdfsdf32343232sdf32 = BookID;
							AllBooks.dsfaszxcv232dsd();
							for (int j = 0; j < AllBooks.sdfer3wer[i].sdf34e23fds.Count; j++) {
								if (AllBooks.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == IndexID) {
									if (!AllBooks.sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds) {
										AllBooks.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();
									}
									AllBooks.sdfer3wer[i].y4543dsfs3432dfd = IndexID;
									AllBooks.sdfer3wer[i].rte4rtertre();
									for (int pageIndex = 0; pageIndex < AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; pageIndex++) {
										if (AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].fdgs4dfgdfg == PageID) {
											if (!AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].dfgsdgdfgf) {
												AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].dfgshgddfgd();
											}
											AllBooks.sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg = PageID;
											AllBooks.sdfer3wer[i].sdf34e23fds[j].fhfg546hggfh5654gfg();
											for (int fileIndex = 0; fileIndex < AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].sdf34dsfsd.Count; fileIndex++) {
												// The entry is matched by dsf3r3d, the id UndoBook
												// also carries, so this finds whichever object
												// currently stands in UndoBook's place.
												if (AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].sdf34dsfsd[fileIndex].dsf3r3d == paraID) {
													AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].fdsg435hjghf56fgf = paraID;
													SyleVia.BookData.dfsdfderew removedBook;
													string path;
													if ((App.Current.MainWindow as mainWindow) != null && (App.Current.MainWindow as mainWindow).allControls != null) {
														// Clears only the first right-panel item whose Tag
														// equals paraID: every igosooerweoowg child loses
														// its Tag and Source, then the item's flag and Tag
														// are reset.
														for (int l = 0; l < ucRightPanel.sfsdrfsdfrerewr.Count; l++) {
															if (ucRightPanel.sfsdrfsdfrerewr[l].Tag != null && ucRightPanel.sfsdrfsdfrerewr[l].Tag.ToString() == paraID) {
																for (int r = 0; r < ucRightPanel.sfsdrfsdfrerewr[l].igosooerweoowg.Count; r++) {
																	ucRightPanel.sfsdrfsdfrerewr[l].igosooerweoowg[r].Tag = null;
																	ucRightPanel.sfsdrfsdfrerewr[l].igosooerweoowg[r].Source = null;
																}
																ucRightPanel.sfsdrfsdfrerewr[l].sdfs3432dfgsdfsfd32sfds = false;
																ucRightPanel.sfsdrfsdfrerewr[l].Tag = null;
																break;
															}
														}
													}
													// The entry found in the list is kept as
													// removedBook; after its calls it becomes RedoBook
													// for a later Redo.
													removedBook = AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].sdf34dsfsd[fileIndex];
													removedBook.asfdsajiu32488dsfjij3i4j238udsfu32423df();
													// fgfdgdfgfd is set to true between the two method
													// calls on removedBook, so the calls after it see
													// the flag set.
													removedBook.fgfdgdfgfd = true;
													removedBook.sadfji39o249290jiksdjfju9sduij3i2j4ijdisf();
													removedBook.jkdfppo3por3kjldfksdf00342jdf00203();
													RedoBook = removedBook;
													// RemoveAt followed by Add appends UndoBook at the
													// end rather than at fileIndex, so order shifts:
													// with [A, B, C] and B matched at 1 the list becomes
													// [A, C, B'].
													AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].sdf34dsfsd.RemoveAt(fileIndex);
													// UndoBook gets fgfdgdfgfd and
													// afdano9o32i4dgfoo32423odfs false, the reverse of
													// what the constructor set, and is then added.
													UndoBook.fgfdgdfgfd = false;
													UndoBook.dfgdffdlgfdpp32mrbvcomo4er = true;
													UndoBook.afdano9o32i4dgfoo32423odfs = false;
													AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].sdf34dsfsd.Add(UndoBook);
													UndoBook.asfdsajiu32488dsfjij3i4j238udsfu32423df();

													// The file path is mcmnjernj3948dfjisjdkjj3s3d
													// followed by four fields of removedBook, the last
													// being gfhgf5645654fghgf.
													path = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
													path = System.IO.Path.Combine(path, removedBook.kyuhj5efdrkj43234df23);
													path = System.IO.Path.Combine(path, removedBook.jkhjhk54x45342543fdg3nyhj);
													path = System.IO.Path.Combine(path, removedBook.jkhjg43543s435u6fhrf);
													path = System.IO.Path.Combine(path, removedBook.gfhgf5645654fghgf);
													RemoveFileInfo bookInfo = new RemoveFileInfo();
													bookInfo.filename = path;
													bookInfo.ID = paraID;
													bookInfo.fileType = RemoveFileInfo.RemoveFileType.Book;
													bookInfo.TimeTick = DateTime.Now.Ticks;
													// The Contains check keeps an equal entry from being
													// queued twice; what counts as equal is decided by
													// RemoveFileInfo, and each new entry carries a fresh
													// TimeTick.
													if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(bookInfo)) {
														jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(bookInfo);
													}

													// The folder path starts from
													// asdfsajk3jkjisjdfij3jkjskdfs and ends with the
													// entry's dsf3r3d id instead of gfhgf5645654fghgf.
													path = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
													path = System.IO.Path.Combine(path, removedBook.kyuhj5efdrkj43234df23);
													path = System.IO.Path.Combine(path, removedBook.jkhjhk54x45342543fdg3nyhj);
													path = System.IO.Path.Combine(path, removedBook.jkhjg43543s435u6fhrf);
													path = System.IO.Path.Combine(path, removedBook.dsf3r3d);
													RemoveFileInfo folderInfo = new RemoveFileInfo();
													folderInfo.filename = path;
													folderInfo.ID = paraID;
													folderInfo.fileType = RemoveFileInfo.RemoveFileType.Directory;
													folderInfo.TimeTick = DateTime.Now.Ticks;
													if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(folderInfo)) {
														jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(folderInfo);
													}

													// Search entries carry no filename, only the id and
													// the type.
													RemoveFileInfo searchInfo = new RemoveFileInfo();
													searchInfo.filename = null;
													searchInfo.ID = paraID;
													searchInfo.fileType = RemoveFileInfo.RemoveFileType.SearchBook;
													searchInfo.TimeTick = DateTime.Now.Ticks;
													if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(searchInfo)) {
														jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(searchInfo);
													}
													// The id also goes into debddsfe, and Redo removes
													// it from there.
													if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Contains(paraID)) {
														jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Add(paraID);
													}

													// A second search entry of type SearchNoteBook is
													// queued with the same id, and the id is added to
													// MyNoteSearcher.DeletedBookIDs.
													RemoveFileInfo noteSearchInfo = new RemoveFileInfo();
													noteSearchInfo.filename = null;
													noteSearchInfo.ID = paraID;
													noteSearchInfo.fileType = RemoveFileInfo.RemoveFileType.SearchNoteBook;
													noteSearchInfo.TimeTick = DateTime.Now.Ticks;
													if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(noteSearchInfo)) {
														jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(noteSearchInfo);
													}
													if (!SearchControl.MyNoteSearcher.DeletedBookIDs.Contains(paraID)) {
														SearchControl.MyNoteSearcher.DeletedBookIDs.Add(paraID);
													}
													// The timer is built once with a five-second
													// interval, and its Tick handler is attached only
													// here, so repeated Undos never add a second
													// handler. If it exists but is disabled it is
													// re-enabled and started; if it is already running
													// it is left alone.
													if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null) {
														jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new System.Windows.Threading.DispatcherTimer();
														jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = new TimeSpan(0, 0, 5);
														jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf;
														jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
													} else if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled) {
														jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
														jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
													}
													// The first sdfsdf34dsfds item with UndoBook's id
													// gets UndoBook's sdfsdfe as its Name.
													for (int pi = 0; pi < AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].sdfsdf34dsfds.Count; pi++) {
														if (AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].sdfsdf34dsfds[pi].ID == UndoBook.dsf3r3d) {
															AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].sdfsdf34dsfds[pi].Name = UndoBook.sdfsdfe;
															break;
														}
													}
													AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].dfgdsfg454fdg454();
													// Resets every sfdsagrtytrytr control whose Tag
													// equals PageID, not just the first one, because
													// this loop has no break.
													if ((App.Current.MainWindow as mainWindow) != null && (App.Current.MainWindow as mainWindow).allControls != null) {
														for (int k = 0; k < (App.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr.Count; k++) {
															if ((App.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr[k] != null &&
																(App.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr[k].Tag != null &&
																(App.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr[k].Tag.ToString() == PageID) {
																(App.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr[k].IsWorkingOnBackgroundUI = false;
																(App.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr[k].Tag = null;
															}
														}
													}

													// fdsg435hjghf56fgf was set to paraID above, so
													// execuId equals paraID here. ExecuLineIndex is 0
													// when sdfgfds54fggdfgdfg454fgf is null, otherwise
													// its dfg43dfg4534dfg.
													execuId = AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].fdsg435hjghf56fgf;
													if (AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].sdfgfds54fggdfgdfg454fgf == null) {
														ExecuLineIndex = 0;
													} else {
														ExecuLineIndex = AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
													}
													// Each break stops its level after the first match.
													// If any level finds no match, execuId stays null
													// and ExecuLineIndex stays 0.
													break;
												}
											}
											break;
										}
									}
									break;
								}
							}
							break;
						}
					}
					// Runs whether or not the walk found the entry, passing the ids read from
					// UndoBook and the execuId and line index found, which may be null and 0.
					if ((App.Current.MainWindow as mainWindow) != null && (App.Current.MainWindow as mainWindow).allControls != null) {
						(App.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(BookID, IndexID, PageID, execuId, ExecuLineIndex);
						(App.Current.MainWindow as mainWindow).allControls.fgdf8567546 = execuId;
						if ((App.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null) {
							(App.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
						}
						if ((App.Current.MainWindow as mainWindow).mySnapShots != null) {
							(App.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
						}
						// Exceptions from clearing the search control or hiding the popups are
						// caught and dropped, so the refresh cannot stop the final call below.
						try {
							if ((App.Current.MainWindow as mainWindow).mySearchControl != null) {
								(App.Current.MainWindow as mainWindow).mySearchControl.Clear();
							}
							if ((App.Current.MainWindow as mainWindow).allControls != null && (App.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null) {
								(App.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
								(App.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
							}

						} catch {

						}
					}
				}
				// Runs after every Undo that has a command stack, except when the early return
				// above was taken.
				jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
			}
		}

		/// <summary>
		/// Mirrors Undo, but takes its ids from RedoBook, which only Undo assigns.
		/// </summary>
		public override void Redo() {
			if (_commandStack != null) {
				string BookID = null;
				string IndexID = null;
				string PageID = null;
				string paraID = null;
				string execuId = null;
				int ExecuLineIndex = 0;
				fdserwezdsfe ucRightPanel = (App.Current.MainWindow as mainWindow).allControls;
				if ((App.Current.MainWindow as mainWindow) != null && ucRightPanel != null && (App.Current.MainWindow as mainWindow).allLibs != null && UndoBook != null) {
					SyleVia.BookData.adsdsae21q323 AllBooks = (App.Current.MainWindow as mainWindow).allLibs;
					BookID = RedoBook.fgfdgdfgfddf;
					IndexID = RedoBook.ghjntytyertre;
					PageID = RedoBook.ghfghfg545;
					paraID = RedoBook.dsf3r3d;
					// If any of the three ids is null the walk is skipped, but the panel refresh
					// below still runs with those values.
					if (BookID != null && IndexID != null && PageID != null) {
						for (int i = 0; i < AllBooks.sdfer3wer.Count; i++) {
							if (AllBooks.sdfer3wer[i].dsfsfsdf == BookID) {
								if (!AllBooks.sdfer3wer[i].sdfsdfsd) {
									AllBooks.sdfer3wer[i].kjfgh34fgdhhgf();
								}
								AllBooks.sdfsdf32343232sdf32 = BookID;
								AllBooks.dsfaszxcv232dsd();
								for (int j = 0; j < AllBooks.sdfer3wer[i].sdf34e23fds.Count; j++) {
									if (AllBooks.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == IndexID) {
										if (!AllBooks.sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds) {
											AllBooks.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();
										}
										AllBooks.sdfer3wer[i].y4543dsfs3432dfd = IndexID;
										AllBooks.sdfer3wer[i].rte4rtertre();
										for (int pageIndex = 0; pageIndex < AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; pageIndex++) {
											if (AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].fdgs4dfgdfg == PageID) {
												if (!AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].dfgsdgdfgf) {
													AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].dfgshgddfgd();
												}
												AllBooks.sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg = PageID;
												AllBooks.sdfer3wer[i].sdf34e23fds[j].fhfg546hggfh5654gfg();
												for (int k = 0; k < AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].sdf34dsfsd.Count; k++) {
													// Matches on RedoBook's id; after an Undo the entry
													// found is normally UndoBook, added there by Undo.
													if (AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].sdf34dsfsd[k].dsf3r3d == paraID) {
														AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].fdsg435hjghf56fgf = paraID;
														if ((App.Current.MainWindow as mainWindow) != null && (App.Current.MainWindow as mainWindow).allControls != null) {
															for (int l = 0; l < ucRightPanel.sfsdrfsdfrerewr.Count; l++) {
																if (ucRightPanel.sfsdrfsdfrerewr[l].Tag != null && ucRightPanel.sfsdrfsdfrerewr[l].Tag.ToString() == paraID) {
																	for (int r = 0; r < ucRightPanel.sfsdrfsdfrerewr[l].igosooerweoowg.Count; r++) {
																		ucRightPanel.sfsdrfsdfrerewr[l].igosooerweoowg[r].Tag = null;
																		ucRightPanel.sfsdrfsdfrerewr[l].igosooerweoowg[r].Source = null;
																	}
																	ucRightPanel.sfsdrfsdfrerewr[l].sdfs3432dfgsdfsfd32sfds = false;
																	ucRightPanel.sfsdrfsdfrerewr[l].Tag = null;
																	break;
																}
															}
														}
														// The matched entry and UndoBook both get fgfdgdfgfd
														// and afdano9o32i4dgfoo32423odfs set to true, the
														// values the constructor gave UndoBook.
														AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].sdf34dsfsd[k].fgfdgdfgfd = true;
														AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].sdf34dsfsd[k].afdano9o32i4dgfoo32423odfs = true;
														AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].sdf34dsfsd[k].asfdsajiu32488dsfjij3i4j238udsfu32423df();
														UndoBook.afdano9o32i4dgfoo32423odfs = true;
														UndoBook.fgfdgdfgfd = true;
														UndoBook.asfdsajiu32488dsfjij3i4j238udsfu32423df();
														SyleVia.BookData.dfsdfderew restoredBook = RedoBook;
														// restoredBook gets both flags false, the found
														// entry is removed, and restoredBook is appended at
														// the end of the list, as in Undo.
														restoredBook.jkdfppo3por3kjldfksdf00342jdf00203();
														restoredBook.fgfdgdfgfd = false;
														restoredBook.afdano9o32i4dgfoo32423odfs = false;
														AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].sdf34dsfsd.RemoveAt(k);
														AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].sdf34dsfsd.Add(restoredBook);
														// fgddgmopo45io300dfgbvcvji9045i34 runs only when
														// dfgdffdlgfdpp32mrbvcomo4er is false.
														if (!restoredBook.dfgdffdlgfdpp32mrbvcomo4er) {
															restoredBook.fgddgmopo45io300dfgbvcvji9045i34();
														}
														restoredBook.asfdsajiu32488dsfjij3i4j238udsfu32423df();
														// Because && binds tighter than ||, this means
														// gfhgf5645654fghgf is non-null and at least one of
														// fgh43486bgrd4 and fgh5776gf33 is false; with both
														// true, nothing is re-queued.
														if (restoredBook.gfhgf5645654fghgf != null && !restoredBook.fgh43486bgrd4 || restoredBook.gfhgf5645654fghgf != null
															&& !restoredBook.fgh5776gf33) {
															// Under its lock, removes every pending item for
															// this id; going from the end means a RemoveAt never
															// skips the next item.
															lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud) {
																if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0) {
																	for (int i2 = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; i2 >= 0; i2--) {
																		if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[i2].dsf3r3d == paraID) {
																			jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(i2);
																		}
																	}
																}
															}
															// Does the same for the second list, matching on
															// indexBook.dsf3r3d.
															lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd) {
																if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0) {
																	for (int i3 = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; i3 >= 0; i3--) {
																		if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[i3].indexBook.dsf3r3d == paraID) {
																			jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(i3);
																		}
																	}
																}
															}
															// Drops Index-type tasks for this book from TaskList
															// under AddOrRemoveTaskLock, skipping tasks with no
															// BookToken or indexBook.
															lock (mdsiowoeroriee.AddOrRemoveTaskLock) {
																if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0) {
																	for (int i4 = mdsiowoeroriee.TaskList.Count - 1; i4 >= 0; i4--) {
																		if (mdsiowoeroriee.TaskList[i4].IndexTaskType == IndexTask.TaskType.Index &&
																			mdsiowoeroriee.TaskList[i4].BookToken != null &&
																			mdsiowoeroriee.TaskList[i4].BookToken.indexBook != null &&
																			mdsiowoeroriee.TaskList[i4].BookToken.indexBook.dsf3r3d == paraID) {
																			mdsiowoeroriee.TaskList.RemoveAt(i4);
																		}
																	}
																}
															}
															// The flag, the two counters and
															// dfgredg43534gfh453634534 are reset before the book
															// is handed back for import.
															restoredBook.fghfdg54645ghfg = false;
															restoredBook.dfgdf4534dfg7456bv43534dfg345re = 0;
															restoredBook.dfgt457645dfgd43 = 0;
															restoredBook.dfgredg43534gfh453634534.Clear();
															// The collection initializer adds restoredBook to
															// the BookList that ImportFileArg already holds,
															// rather than assigning a new list.
															jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(new SyleVia.Tab.Right.ImportFileArg { BookList = { restoredBook } });
														}
														// Restores the first sdfsdf34dsfds item with this id
														// to restoredBook's sdfsdfe name.
														for (int k22 = 0; k22 < AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].sdfsdf34dsfds.Count; k22++) {
															if (AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].sdfsdf34dsfds[k22].ID == paraID) {
																AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].sdfsdf34dsfds[k22].Name = restoredBook.sdfsdfe;
																break;
															}
														}
														// Removes every queued RemoveFileInfo with this id,
														// going backward; this covers the four entries Undo
														// queued: Book, Directory, SearchBook and
														// SearchNoteBook.
														for (int k23 = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; k23 >= 0; k23--) {
															if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[k23].ID == restoredBook.dsf3r3d) {
																jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(k23);
															}
														}
														// Takes the id back out of debddsfe and
														// DeletedBookIDs, reversing what Undo added.
														if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Contains(paraID)) {
															jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Remove(paraID);
														}
														if (SearchControl.MyNoteSearcher.DeletedBookIDs.Contains(paraID)) {
															SearchControl.MyNoteSearcher.DeletedBookIDs.Remove(paraID);
														}
														// As in Undo, dfgdsfg454fdg454 runs on the page and
														// then every sfdsagrtytrytr control tagged with
														// PageID is reset.
														AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].dfgdsfg454fdg454();
														if ((App.Current.MainWindow as mainWindow) != null && (App.Current.MainWindow as mainWindow).allControls != null) {
															for (int k2 = 0; k2 < (App.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr.Count; k2++) {
																if ((App.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr[k2] != null &&
																	(App.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr[k2].Tag != null &&
																	(App.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr[k2].Tag.ToString() == PageID) {
																	(App.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr[k2].IsWorkingOnBackgroundUI = false;
																	(App.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr[k2].Tag = null;
																}
															}
														}

														// execuId equals paraID here, since
														// fdsg435hjghf56fgf was set to it above; the line
														// index follows the same null rule as in Undo.
														execuId = AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].fdsg435hjghf56fgf;
														if (AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].sdfgfds54fggdfgdfg454fgf == null) {
															ExecuLineIndex = 0;
														} else {
															ExecuLineIndex = AllBooks.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[pageIndex].sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
														}
														break;
													}
												}
												break;
											}
										}
										break;
									}
								}
								break;
							}
						}
					}
					// Refreshes the right panel with the ids taken from RedoBook even if the walk
					// matched nothing, in which case execuId is null.
					if ((App.Current.MainWindow as mainWindow) != null && (App.Current.MainWindow as mainWindow).allControls != null) {
						(App.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(BookID, IndexID, PageID, execuId, ExecuLineIndex);
						(App.Current.MainWindow as mainWindow).allControls.fgdf8567546 = execuId;
						if ((App.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null) {
							(App.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
						}
						if ((App.Current.MainWindow as mainWindow).mySnapShots != null) {
							(App.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
						}
						// As in Undo, exceptions while clearing search and hiding popups are
						// swallowed.
						try {
							if ((App.Current.MainWindow as mainWindow).mySearchControl != null) {
								(App.Current.MainWindow as mainWindow).mySearchControl.Clear();
							}
							if ((App.Current.MainWindow as mainWindow).allControls != null && (App.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null) {
								(App.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
								(App.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
							}

						} catch {

						}
					}
				}
				// Runs after every Redo that has a command stack, whatever the walk found.
				jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
			}
		}
	}
}
