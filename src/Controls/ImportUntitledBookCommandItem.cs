using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyleVia.Controls {
	/// <summary>
	/// Undo/redo step for importing an untitled document. Undo swaps the imported file back to its
	/// placeholder and sends its data to the recycle bin; Redo swaps it back. Locations are found
	/// by book, index, page and file IDs, never by position.
	/// </summary>
	public class ImportUntitledBookCommandItem : FileCommandItem {
		SyleVia.BookData.BookFile UndoBook;
		SyleVia.BookData.BookFile RedoBook;
		public int PosInt = 0;
		/// <summary>
		/// The placeholder is kept as UndoBook and marked dirty, info-loaded and active, so it is
		/// ready to be put back by Undo.
		/// </summary>
		public ImportUntitledBookCommandItem(FileCommandStack commandStack, SyleVia.BookData.BookFile bk)
			: base(commandStack) {
			bk.IsDirty = true;
			bk.IsInfoLoaded = true;
			this.UndoBook = bk;
			UndoBook.IsActive = true;
			RedoHint = SyleVia.Resources.Languages.Strings.RedoFileImport;
			UndoHint = SyleVia.Resources.Languages.Strings.UndoFileImport;
		}

		/// <summary>
		/// Each import stays a separate undo step and is never merged with a neighbour.
		/// </summary>
		public override bool Merge(FileCommandItem newitem) {
			return false;
		}

		public override void Undo() {
			if (_commandStack != null) {
				string BookID = null;
				string IndexID = null;
				string PageID = null;
				string paraID = null;
				string execuId = null;
				int ExecuLineIndex = 0;
				if (UndoBook != null && (App.Current.MainWindow as mainWindow) != null && (App.Current.MainWindow as mainWindow).allLibs != null) {
					SyleVia.BookData.Library AllBooks = (App.Current.MainWindow as mainWindow).allLibs;
					BookID = UndoBook.BookID;
					IndexID = UndoBook.IndexID;
					PageID = UndoBook.PageID;
					paraID = UndoBook.ID;
					RightPanel ucRightPanel = (App.Current.MainWindow as mainWindow).allControls;
					// Undo does nothing when any ID or the right panel is missing; unlike Redo, it
					// then also skips the final bin-timer call.
					if (BookID == null || IndexID == null || PageID == null || ucRightPanel == null) {
						return;
					}
					// Book, index and page lists load lazily, so each level is loaded before it is
					// searched. Each level also saves its selection, which makes the reopened view
					// land on this file.
					for (int i = 0; i < AllBooks.Books.Count; i++) {
						if (AllBooks.Books[i].ID == BookID) {
							if (!AllBooks.Books[i].IsIndexLoaded) {
								AllBooks.Books[i].LoadDocIndex();
							}
							AllBooks.LastSelectedBookID = BookID;
							AllBooks.SaveBookList();
							for (int j = 0; j < AllBooks.Books[i].Indexes.Count; j++) {
								if (AllBooks.Books[i].Indexes[j].ID == IndexID) {
									if (!AllBooks.Books[i].Indexes[j].IsPagesLoaded) {
										AllBooks.Books[i].Indexes[j].LoadPages();
									}
									AllBooks.Books[i].LastSelectedIndexID = IndexID;
									AllBooks.Books[i].SaveIndexList();
									for (int pageIndex = 0; pageIndex < AllBooks.Books[i].Indexes[j].Pages.Count; pageIndex++) {
										if (AllBooks.Books[i].Indexes[j].Pages[pageIndex].ID == PageID) {
											if (!AllBooks.Books[i].Indexes[j].Pages[pageIndex].IsFilesLoaded) {
												AllBooks.Books[i].Indexes[j].Pages[pageIndex].LoadFiles();
											}
											AllBooks.Books[i].Indexes[j].LastSelectedPageID = PageID;
											AllBooks.Books[i].Indexes[j].SavePageList();
											for (int fileIndex = 0; fileIndex < AllBooks.Books[i].Indexes[j].Pages[pageIndex].Files.Count; fileIndex++) {
												if (AllBooks.Books[i].Indexes[j].Pages[pageIndex].Files[fileIndex].ID == paraID) {
													AllBooks.Books[i].Indexes[j].Pages[pageIndex].LastSelectedFileID = paraID;
													SyleVia.BookData.BookFile removedBook;
													string path;
													if ((App.Current.MainWindow as mainWindow) != null && (App.Current.MainWindow as mainWindow).allControls != null) {
														// Any page view still tagged with this file ID is
														// cleared and marked unrendered, so the view cannot
														// keep showing images of the file that is being
														// swapped out.
														for (int l = 0; l < ucRightPanel.PageViews.Count; l++) {
															if (ucRightPanel.PageViews[l].Tag != null && ucRightPanel.PageViews[l].Tag.ToString() == paraID) {
																for (int r = 0; r < ucRightPanel.PageViews[l].Images.Count; r++) {
																	ucRightPanel.PageViews[l].Images[r].Tag = null;
																	ucRightPanel.PageViews[l].Images[r].Source = null;
																}
																ucRightPanel.PageViews[l].IsRendered = false;
																ucRightPanel.PageViews[l].Tag = null;
																break;
															}
														}
													}
													// The imported file is saved, marked dirty and its
													// state written before Unload, so Redo can put back
													// the same object with its content intact. RedoBook
													// holds it from here on.
													removedBook = AllBooks.Books[i].Indexes[j].Pages[pageIndex].Files[fileIndex];
													removedBook.Save();
													removedBook.IsDirty = true;
													removedBook.SaveState();
													removedBook.Unload();
													RedoBook = removedBook;
													// The file is removed and the placeholder added at
													// the end of Files, so the list order can change
													// after an undo; lookups here go by ID, never by
													// position.
													AllBooks.Books[i].Indexes[j].Pages[pageIndex].Files.RemoveAt(fileIndex);
													UndoBook.IsDirty = false;
													UndoBook.IsInfoLoaded = true;
													UndoBook.IsActive = false;
													AllBooks.Books[i].Indexes[j].Pages[pageIndex].Files.Add(UndoBook);
													UndoBook.Refresh();

													// Three bin entries share paraID and differ by type:
													// the file under RecyleBinPath, the folder named by
													// the file's ID under RecyleFoldersPath, and the
													// search-index entry. Redo drops all of them at once
													// by matching on ID.
													path = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
													path = System.IO.Path.Combine(path, removedBook.BookFolder);
													path = System.IO.Path.Combine(path, removedBook.IndexFolder);
													path = System.IO.Path.Combine(path, removedBook.PageFolder);
													path = System.IO.Path.Combine(path, removedBook.FileName);
													RemoveFileInfo bookInfo = new RemoveFileInfo();
													bookInfo.filename = path;
													bookInfo.ID = paraID;
													bookInfo.fileType = RemoveFileInfo.RemoveFileType.Book;
													bookInfo.TimeTick = DateTime.Now.Ticks;
													// Contains keeps a repeated Undo from queuing the
													// same entry twice, as far as RemoveFileInfo
													// equality tells entries apart.
													if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(bookInfo)) {
														jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(bookInfo);
													}

													path = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
													path = System.IO.Path.Combine(path, removedBook.BookFolder);
													path = System.IO.Path.Combine(path, removedBook.IndexFolder);
													path = System.IO.Path.Combine(path, removedBook.PageFolder);
													path = System.IO.Path.Combine(path, removedBook.ID);
													RemoveFileInfo folderInfo = new RemoveFileInfo();
													folderInfo.filename = path;
													folderInfo.ID = paraID;
													folderInfo.fileType = RemoveFileInfo.RemoveFileType.Directory;
													folderInfo.TimeTick = DateTime.Now.Ticks;
													if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(folderInfo)) {
														jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(folderInfo);
													}

													RemoveFileInfo searchInfo = new RemoveFileInfo();
													searchInfo.filename = null;
													searchInfo.ID = paraID;
													searchInfo.fileType = RemoveFileInfo.RemoveFileType.SearchBook;
													searchInfo.TimeTick = DateTime.Now.Ticks;
													if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(searchInfo)) {
														jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(searchInfo);
													}
													// The ID goes into DeletedIDs and the note
													// searcher's DeletedBookIDs as well as the bin. Redo
													// removes it from all three, so these steps must
													// stay paired.
													if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Contains(paraID)) {
														jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Add(paraID);
													}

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
													// The bin timer is created on first use and
													// otherwise re-enabled, with a 5-second interval;
													// queued bin items are processed only while it runs.
													if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null) {
														jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new System.Windows.Threading.DispatcherTimer();
														jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = new TimeSpan(0, 0, 5);
														jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf;
														jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
													} else if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled) {
														jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
														jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
													}
													for (int pi = 0; pi < AllBooks.Books[i].Indexes[j].Pages[pageIndex].FileEntries.Count; pi++) {
														if (AllBooks.Books[i].Indexes[j].Pages[pageIndex].FileEntries[pi].ID == UndoBook.ID) {
															AllBooks.Books[i].Indexes[j].Pages[pageIndex].FileEntries[pi].Name = UndoBook.Title;
															break;
														}
													}
													AllBooks.Books[i].Indexes[j].Pages[pageIndex].SaveFileList();
													// Background views tagged with this page are stopped
													// and untagged, so no background work keeps running
													// against the page's old file list.
													if ((App.Current.MainWindow as mainWindow) != null && (App.Current.MainWindow as mainWindow).allControls != null) {
														for (int k = 0; k < (App.Current.MainWindow as mainWindow).allControls.BackgroundViews.Count; k++) {
															if ((App.Current.MainWindow as mainWindow).allControls.BackgroundViews[k] != null &&
																(App.Current.MainWindow as mainWindow).allControls.BackgroundViews[k].Tag != null &&
																(App.Current.MainWindow as mainWindow).allControls.BackgroundViews[k].Tag.ToString() == PageID) {
																(App.Current.MainWindow as mainWindow).allControls.BackgroundViews[k].IsWorkingOnBackgroundUI = false;
																(App.Current.MainWindow as mainWindow).allControls.BackgroundViews[k].Tag = null;
															}
														}
													}

													// The view reopens at LastSelectedFileID, which was
													// set to paraID above, and at the page's read line,
													// or at 0 when no read position exists.
													execuId = AllBooks.Books[i].Indexes[j].Pages[pageIndex].LastSelectedFileID;
													if (AllBooks.Books[i].Indexes[j].Pages[pageIndex].ReadPosition == null) {
														ExecuLineIndex = 0;
													} else {
														ExecuLineIndex = AllBooks.Books[i].Indexes[j].Pages[pageIndex].ReadPosition.LineIndex;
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
					if ((App.Current.MainWindow as mainWindow) != null && (App.Current.MainWindow as mainWindow).allControls != null) {
						(App.Current.MainWindow as mainWindow).allControls.OpenFile(BookID, IndexID, PageID, execuId, ExecuLineIndex);
						(App.Current.MainWindow as mainWindow).allControls.CurrentFileID = execuId;
						if ((App.Current.MainWindow as mainWindow).allControls.Viewer != null) {
							(App.Current.MainWindow as mainWindow).allControls.Viewer.LoadNote();
						}
						if ((App.Current.MainWindow as mainWindow).mySnapShots != null) {
							(App.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
						}
						// Exceptions from clearing search and viewer state are swallowed, so a
						// failure there does not abort the undo or redo after the data has already
						// changed.
						try {
							if ((App.Current.MainWindow as mainWindow).mySearchControl != null) {
								(App.Current.MainWindow as mainWindow).mySearchControl.Clear();
							}
							if ((App.Current.MainWindow as mainWindow).allControls != null && (App.Current.MainWindow as mainWindow).allControls.Viewer != null) {
								(App.Current.MainWindow as mainWindow).allControls.Viewer.ClearSelection();
								(App.Current.MainWindow as mainWindow).allControls.Viewer.HideDigitPopup();
							}

						} catch {

						}
					}
				}
				// This runs even when no matching file was found, as long as the command stack
				// exists.
				jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
			}
		}

		public override void Redo() {
			if (_commandStack != null) {
				string BookID = null;
				string IndexID = null;
				string PageID = null;
				string paraID = null;
				string execuId = null;
				int ExecuLineIndex = 0;
				// ucRightPanel is read before MainWindow is checked for null, so a main window
				// that is not mainWindow throws here rather than being skipped.
				RightPanel ucRightPanel = (App.Current.MainWindow as mainWindow).allControls;
				if ((App.Current.MainWindow as mainWindow) != null && ucRightPanel != null && (App.Current.MainWindow as mainWindow).allLibs != null && UndoBook != null) {
					SyleVia.BookData.Library AllBooks = (App.Current.MainWindow as mainWindow).allLibs;
					// RedoBook is set only by Undo, so Redo needs an Undo to have completed first;
					// the guard above checks UndoBook, not RedoBook.
					BookID = RedoBook.BookID;
					IndexID = RedoBook.IndexID;
					PageID = RedoBook.PageID;
					paraID = RedoBook.ID;
					if (BookID != null && IndexID != null && PageID != null) {
						for (int i = 0; i < AllBooks.Books.Count; i++) {
							if (AllBooks.Books[i].ID == BookID) {
								if (!AllBooks.Books[i].IsIndexLoaded) {
									AllBooks.Books[i].LoadDocIndex();
								}
								AllBooks.LastSelectedBookID = BookID;
								AllBooks.SaveBookList();
								for (int j = 0; j < AllBooks.Books[i].Indexes.Count; j++) {
									if (AllBooks.Books[i].Indexes[j].ID == IndexID) {
										if (!AllBooks.Books[i].Indexes[j].IsPagesLoaded) {
											AllBooks.Books[i].Indexes[j].LoadPages();
										}
										AllBooks.Books[i].LastSelectedIndexID = IndexID;
										AllBooks.Books[i].SaveIndexList();
										for (int pageIndex = 0; pageIndex < AllBooks.Books[i].Indexes[j].Pages.Count; pageIndex++) {
											if (AllBooks.Books[i].Indexes[j].Pages[pageIndex].ID == PageID) {
												if (!AllBooks.Books[i].Indexes[j].Pages[pageIndex].IsFilesLoaded) {
													AllBooks.Books[i].Indexes[j].Pages[pageIndex].LoadFiles();
												}
												AllBooks.Books[i].Indexes[j].LastSelectedPageID = PageID;
												AllBooks.Books[i].Indexes[j].SavePageList();
												for (int k = 0; k < AllBooks.Books[i].Indexes[j].Pages[pageIndex].Files.Count; k++) {
													// The entry matched by paraID is the placeholder
													// Undo put in. It is saved active and dirty, then
													// replaced by the restored file.
													if (AllBooks.Books[i].Indexes[j].Pages[pageIndex].Files[k].ID == paraID) {
														AllBooks.Books[i].Indexes[j].Pages[pageIndex].LastSelectedFileID = paraID;
														if ((App.Current.MainWindow as mainWindow) != null && (App.Current.MainWindow as mainWindow).allControls != null) {
															for (int l = 0; l < ucRightPanel.PageViews.Count; l++) {
																if (ucRightPanel.PageViews[l].Tag != null && ucRightPanel.PageViews[l].Tag.ToString() == paraID) {
																	for (int r = 0; r < ucRightPanel.PageViews[l].Images.Count; r++) {
																		ucRightPanel.PageViews[l].Images[r].Tag = null;
																		ucRightPanel.PageViews[l].Images[r].Source = null;
																	}
																	ucRightPanel.PageViews[l].IsRendered = false;
																	ucRightPanel.PageViews[l].Tag = null;
																	break;
																}
															}
														}
														AllBooks.Books[i].Indexes[j].Pages[pageIndex].Files[k].IsDirty = true;
														AllBooks.Books[i].Indexes[j].Pages[pageIndex].Files[k].IsActive = true;
														AllBooks.Books[i].Indexes[j].Pages[pageIndex].Files[k].Save();
														UndoBook.IsActive = true;
														UndoBook.IsDirty = true;
														UndoBook.Save();
														SyleVia.BookData.BookFile restoredBook = RedoBook;
														// The restored file is unloaded and then has its
														// info reloaded only when it is not already loaded,
														// so the reopened view reads from a fresh state.
														restoredBook.Unload();
														restoredBook.IsDirty = false;
														restoredBook.IsActive = false;
														AllBooks.Books[i].Indexes[j].Pages[pageIndex].Files.RemoveAt(k);
														AllBooks.Books[i].Indexes[j].Pages[pageIndex].Files.Add(restoredBook);
														if (!restoredBook.IsInfoLoaded) {
															restoredBook.LoadInfo();
														}
														restoredBook.Refresh();
														// Without parentheses this reads as a file name
														// being present and either import or indexing being
														// unfinished; && binds tighter than ||, so it equals
														// FileName != null && (!IsImported || !IsIndexed).
														if (restoredBook.FileName != null && !restoredBook.IsImported || restoredBook.FileName != null
															&& !restoredBook.IsIndexed) {
															// Stale work for this ID is purged from the import
															// queue, the index queue and the index task list
															// before a fresh import starts, so two imports never
															// run for one document.
															lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud) {
																if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0) {
																	// Each purge walks backwards so that RemoveAt does
																	// not shift entries that are still to be checked;
																	// every match is removed, not only the first.
																	for (int i2 = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; i2 >= 0; i2--) {
																		if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[i2].ID == paraID) {
																			jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(i2);
																		}
																	}
																}
															}
															lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd) {
																if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0) {
																	for (int i3 = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; i3 >= 0; i3--) {
																		if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[i3].indexBook.ID == paraID) {
																			jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(i3);
																		}
																	}
																}
															}
															lock (BookSearchEngine.AddOrRemoveTaskLock) {
																if (BookSearchEngine.TaskList != null && BookSearchEngine.TaskList.Count > 0) {
																	for (int i4 = BookSearchEngine.TaskList.Count - 1; i4 >= 0; i4--) {
																		if (BookSearchEngine.TaskList[i4].IndexTaskType == IndexTask.TaskType.Index &&
																			BookSearchEngine.TaskList[i4].BookToken != null &&
																			BookSearchEngine.TaskList[i4].BookToken.indexBook != null &&
																			BookSearchEngine.TaskList[i4].BookToken.indexBook.ID == paraID) {
																			BookSearchEngine.TaskList.RemoveAt(i4);
																		}
																	}
																}
															}
															// Import progress is reset so the restarted import
															// counts from zero; keeping the old percent or items
															// would show stale progress for the new run.
															restoredBook.IsImportSucess = false;
															restoredBook.ImportPercent = 0;
															restoredBook.ImportedCount = 0;
															restoredBook.ImportItems.Clear();
															jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(new SyleVia.Tab.Right.ImportFileArg { BookList = { restoredBook } });
														}
														for (int k22 = 0; k22 < AllBooks.Books[i].Indexes[j].Pages[pageIndex].FileEntries.Count; k22++) {
															if (AllBooks.Books[i].Indexes[j].Pages[pageIndex].FileEntries[k22].ID == paraID) {
																AllBooks.Books[i].Indexes[j].Pages[pageIndex].FileEntries[k22].Name = restoredBook.Title;
																break;
															}
														}
														// Every bin item carrying this ID is removed, which
														// cancels the file, folder and search deletions
														// queued by Undo.
														for (int k23 = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; k23 >= 0; k23--) {
															if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[k23].ID == restoredBook.ID) {
																jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(k23);
															}
														}
														if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Contains(paraID)) {
															jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Remove(paraID);
														}
														if (SearchControl.MyNoteSearcher.DeletedBookIDs.Contains(paraID)) {
															SearchControl.MyNoteSearcher.DeletedBookIDs.Remove(paraID);
														}
														AllBooks.Books[i].Indexes[j].Pages[pageIndex].SaveFileList();
														if ((App.Current.MainWindow as mainWindow) != null && (App.Current.MainWindow as mainWindow).allControls != null) {
															for (int k2 = 0; k2 < (App.Current.MainWindow as mainWindow).allControls.BackgroundViews.Count; k2++) {
																if ((App.Current.MainWindow as mainWindow).allControls.BackgroundViews[k2] != null &&
																	(App.Current.MainWindow as mainWindow).allControls.BackgroundViews[k2].Tag != null &&
																	(App.Current.MainWindow as mainWindow).allControls.BackgroundViews[k2].Tag.ToString() == PageID) {
																	(App.Current.MainWindow as mainWindow).allControls.BackgroundViews[k2].IsWorkingOnBackgroundUI = false;
																	(App.Current.MainWindow as mainWindow).allControls.BackgroundViews[k2].Tag = null;
																}
															}
														}

														execuId = AllBooks.Books[i].Indexes[j].Pages[pageIndex].LastSelectedFileID;
														if (AllBooks.Books[i].Indexes[j].Pages[pageIndex].ReadPosition == null) {
															ExecuLineIndex = 0;
														} else {
															ExecuLineIndex = AllBooks.Books[i].Indexes[j].Pages[pageIndex].ReadPosition.LineIndex;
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
					if ((App.Current.MainWindow as mainWindow) != null && (App.Current.MainWindow as mainWindow).allControls != null) {
						(App.Current.MainWindow as mainWindow).allControls.OpenFile(BookID, IndexID, PageID, execuId, ExecuLineIndex);
						(App.Current.MainWindow as mainWindow).allControls.CurrentFileID = execuId;
						if ((App.Current.MainWindow as mainWindow).allControls.Viewer != null) {
							(App.Current.MainWindow as mainWindow).allControls.Viewer.LoadNote();
						}
						if ((App.Current.MainWindow as mainWindow).mySnapShots != null) {
							(App.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
						}
						try {
							if ((App.Current.MainWindow as mainWindow).mySearchControl != null) {
								(App.Current.MainWindow as mainWindow).mySearchControl.Clear();
							}
							if ((App.Current.MainWindow as mainWindow).allControls != null && (App.Current.MainWindow as mainWindow).allControls.Viewer != null) {
								(App.Current.MainWindow as mainWindow).allControls.Viewer.ClearSelection();
								(App.Current.MainWindow as mainWindow).allControls.Viewer.HideDigitPopup();
							}

						} catch {

						}
					}
				}
				jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
			}
		}
	}
}
