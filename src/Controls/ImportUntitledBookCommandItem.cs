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
													path = RecyleBin.RecyleBinPath;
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
													if (!RecyleBin.BinItems.Contains(bookInfo)) {
														RecyleBin.BinItems.Add(bookInfo);
													}

													path = RecyleBin.RecyleFoldersPath;
													path = System.IO.Path.Combine(path, removedBook.BookFolder);
													path = System.IO.Path.Combine(path, removedBook.IndexFolder);
													path = System.IO.Path.Combine(path, removedBook.PageFolder);
													path = System.IO.Path.Combine(path, removedBook.ID);
													RemoveFileInfo folderInfo = new RemoveFileInfo();
													folderInfo.filename = path;
													folderInfo.ID = paraID;
													folderInfo.fileType = RemoveFileInfo.RemoveFileType.Directory;
													folderInfo.TimeTick = DateTime.Now.Ticks;
													if (!RecyleBin.BinItems.Contains(folderInfo)) {
														RecyleBin.BinItems.Add(folderInfo);
													}

													RemoveFileInfo searchInfo = new RemoveFileInfo();
													searchInfo.filename = null;
													searchInfo.ID = paraID;
													searchInfo.fileType = RemoveFileInfo.RemoveFileType.SearchBook;
													searchInfo.TimeTick = DateTime.Now.Ticks;
													if (!RecyleBin.BinItems.Contains(searchInfo)) {
														RecyleBin.BinItems.Add(searchInfo);
													}
													// The ID goes into DeletedIDs and the note
													// searcher's DeletedBookIDs as well as the bin. Redo
													// removes it from all three, so these steps must
													// stay paired.
													if (!RecyleBin.State.DeletedIDs.Contains(paraID)) {
														RecyleBin.State.DeletedIDs.Add(paraID);
													}

													RemoveFileInfo noteSearchInfo = new RemoveFileInfo();
													noteSearchInfo.filename = null;
													noteSearchInfo.ID = paraID;
													noteSearchInfo.fileType = RemoveFileInfo.RemoveFileType.SearchNoteBook;
													noteSearchInfo.TimeTick = DateTime.Now.Ticks;
													if (!RecyleBin.BinItems.Contains(noteSearchInfo)) {
														RecyleBin.BinItems.Add(noteSearchInfo);
													}
													if (!SearchControl.MyNoteSearcher.DeletedBookIDs.Contains(paraID)) {
														SearchControl.MyNoteSearcher.DeletedBookIDs.Add(paraID);
													}
													// The bin timer is created on first use and
													// otherwise re-enabled, with a 5-second interval;
													// queued bin items are processed only while it runs.
													if (RecyleBin.RecyleBinTimer == null) {
														RecyleBin.RecyleBinTimer = new System.Windows.Threading.DispatcherTimer();
														RecyleBin.RecyleBinTimer.Interval = new TimeSpan(0, 0, 5);
														RecyleBin.RecyleBinTimer.Tick += RecyleBin.RecyleBinTimer_Tick;
														RecyleBin.RecyleBinTimer.Start();
													} else if (!RecyleBin.RecyleBinTimer.IsEnabled) {
														RecyleBin.RecyleBinTimer.IsEnabled = true;
														RecyleBin.RecyleBinTimer.Start();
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
				RecyleBin.InvokeRecyleFileTimer();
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
															lock (RecyleBin.ImportQueueLock) {
																if (RecyleBin.ImportQueue.Count > 0) {
																	// Each purge walks backwards so that RemoveAt does
																	// not shift entries that are still to be checked;
																	// every match is removed, not only the first.
																	for (int i2 = RecyleBin.ImportQueue.Count - 1; i2 >= 0; i2--) {
																		if (RecyleBin.ImportQueue[i2].ID == paraID) {
																			RecyleBin.ImportQueue.RemoveAt(i2);
																		}
																	}
																}
															}
															lock (RecyleBin.IndexQueueLock) {
																if (RecyleBin.IndexQueue.Count > 0) {
																	for (int i3 = RecyleBin.IndexQueue.Count - 1; i3 >= 0; i3--) {
																		if (RecyleBin.IndexQueue[i3].indexBook.ID == paraID) {
																			RecyleBin.IndexQueue.RemoveAt(i3);
																		}
																	}
																}
															}
															lock (IndexTaskManager.AddOrRemoveTaskLock) {
																if (IndexTaskManager.TaskList != null && IndexTaskManager.TaskList.Count > 0) {
																	for (int i4 = IndexTaskManager.TaskList.Count - 1; i4 >= 0; i4--) {
																		if (IndexTaskManager.TaskList[i4].IndexTaskType == IndexTask.TaskType.Index &&
																			IndexTaskManager.TaskList[i4].BookToken != null &&
																			IndexTaskManager.TaskList[i4].BookToken.indexBook != null &&
																			IndexTaskManager.TaskList[i4].BookToken.indexBook.ID == paraID) {
																			IndexTaskManager.TaskList.RemoveAt(i4);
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
															RecyleBin.StartImport(new SyleVia.Tab.Right.ImportFileArg { BookList = { restoredBook } });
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
														for (int k23 = RecyleBin.BinItems.Count - 1; k23 >= 0; k23--) {
															if (RecyleBin.BinItems[k23].ID == restoredBook.ID) {
																RecyleBin.BinItems.RemoveAt(k23);
															}
														}
														if (RecyleBin.State.DeletedIDs.Contains(paraID)) {
															RecyleBin.State.DeletedIDs.Remove(paraID);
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
				RecyleBin.InvokeRecyleFileTimer();
			}
		}
	}
}
