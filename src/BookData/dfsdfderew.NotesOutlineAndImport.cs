/*
 * Gathers page notes, caches large page bitmaps, reads a book's PDF outline through PDFLibrary,
 * requests imports and moves a book's stored files when its id changes. Most public methods begin
 * by running fgddgmopo45io300dfgbvcvji9045i34 when dfgdffdlgfdpp32mrbvcomo4er is false. Every
 * method that opens the PDF builds its path from mcmnjernj3948dfjisjdkjj3s3d plus
 * kyuhj5efdrkj43234df23, jkhjhk54x45342543fdg3nyhj and jkhjg43543s435u6fhrf, and loads it inside a
 * lock on dfgdf45435dfgg43, so only one of those loads runs at a time. The bitmap cache
 * hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd is static, so all books share it and its size limit.
 */
using DebenuPDFLibraryDLL1114;
using SyleVia;
using SyleVia.BookData;
using SyleVia.Tab.Right;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Policy;
using System.Security.Principal;
using System.Security.Permissions;
using System.ServiceModel.Security;
using System.Windows;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Windows.Controls;
using System.Printing;
using System.Drawing.Text;
using System.Windows.Resources;
using System.Xml.XPath;

namespace SyleVia.BookData
{
	public partial class dfsdfderew : IDisposable
	{
		/// <summary>
		/// Adds the notes of each page listed in dfgsdf354fdsgg45645564 to dfgrd534543 and drops
		/// pages that turn out to have no notes. Any exception ends the pass without changing state
		/// already written, and the error is hidden.
		/// </summary>
		public void sdfsji3i2jksdjf89374832y8sdjfjhju328()
		{
			if (!this.dfgdffdlgfdpp32mrbvcomo4er)
			{
				this.fgddgmopo45io300dfgbvcvji9045i34();
			}
			// When ghtry456gd4339878656fv5 is set, nothing is collected.
			if (this.ghtry456gd4339878656fv5)
			{
				return;
			}
			try
			{
				// The path is built under LocalApplicationData, and the method stops if any of its
				// four parts is null. The notes lists are only touched once all four are present.
				string text = Path.Combine(new string[]
				{
					Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
				});
				text = Path.Combine(new string[]
				{
					text,
					jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3
				});
				if (this.kyuhj5efdrkj43234df23 != null)
				{
					text = Path.Combine(new string[]
					{
						text,
						this.kyuhj5efdrkj43234df23
					});
				}
				else
				{
					return;
				}
				if (this.jkhjhk54x45342543fdg3nyhj != null)
				{
					text = Path.Combine(new string[]
					{
						text,
						this.jkhjhk54x45342543fdg3nyhj
					});
				}
				else
				{
					return;
				}
				if (this.jkhjg43543s435u6fhrf != null)
				{
					text = Path.Combine(new string[]
					{
						text,
						this.jkhjg43543s435u6fhrf
					});
				}
				else
				{
					return;
				}
				if (this.dsf3r3d != null)
				{
					text = Path.Combine(new string[]
					{
						text,
						this.dsf3r3d
					});
				}
				else
				{
					return;
				}
				// Page numbers whose note list came back empty, with each number held once.
				List<int> list = new List<int>();
				int i = 0;
				while (i < this.dfgsdf354fdsgg45645564.Count)
				{
					int num = this.dfgsdf354fdsgg45645564[i];
					// Pages already recorded in fdgh45634876645fgh454 are not fetched again.
					if (!this.fdgh45634876645fgh454.Contains(num))
					{
						dfdsfds332 pageNotes = this.dfsgkdsk03429903428dui8382jdsfn832(num, false);
						if (pageNotes != null && pageNotes.dfsdf32423dfds != null && pageNotes.dfsdf32423dfds.Count > 0)
						{
							int j = 0;
							while (j < pageNotes.dfsdf32423dfds.Count)
							{
								// A note is skipped when one with the same NoteID, or an equal
								// object, is already in dfgrd534543. This keeps the combined list
								// free of repeats across passes.
								bool flag = false;
								int k = 0;
								while (k < this.dfgrd534543.Count)
								{
									if (this.dfgrd534543[k].NoteID == pageNotes.dfsdf32423dfds[j].NoteID)
									{
										flag = true;
										break;
									}
									k++;
								}
								if (!flag && !this.dfgrd534543.Contains(pageNotes.dfsdf32423dfds[j]))
								{
									this.dfgrd534543.Add(pageNotes.dfsdf32423dfds[j]);
									// A page is marked done only when it added at least one new
									// note. A page whose notes were all duplicates stays unmarked
									// and is fetched again on the next pass.
									if (!this.fdgh45634876645fgh454.Contains(num))
									{
										this.fdgh45634876645fgh454.Add(num);
									}
								}
								j++;
							}
						}
						else if (pageNotes != null && pageNotes.dfsdf32423dfds != null && pageNotes.dfsdf32423dfds.Count == 0 && !list.Contains(this.dfgsdf354fdsgg45645564[i]))
						{
							list.Add(this.dfgsdf354fdsgg45645564[i]);
						}
					}
					i++;
				}
				// Removal happens after the scan, so the index walk over dfgsdf354fdsgg45645564 is
				// not shifted by items disappearing under it.
				int num2 = 0;
				while (num2 < list.Count)
				{
					if (this.dfgsdf354fdsgg45645564.Contains(list[num2]))
					{
						this.dfgsdf354fdsgg45645564.Remove(list[num2]);
					}
					num2++;
				}
				// Sort uses the element type's default comparison. Anything it throws is swallowed
				// by the empty catch.
				if (this.dfgrd534543.Count > 0)
				{
					this.dfgrd534543.Sort();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// DoWork handler that runs the same note collection as
		/// sdfsji3i2jksdjf89374832y8sdjfjhju328 for the book passed as the worker argument. It does
		/// not run the initialisation guard.
		/// </summary>
		private void asdfsj234j899sdf98u832hjdshfujh3u2423s(object sender, DoWorkEventArgs e)
		{
			// Any argument that is not a dfsdfderew ends the work with no effect.
			dfsdfderew book = e.Argument as dfsdfderew;
			if (book == null)
			{
				return;
			}
			if (book.ghtry456gd4339878656fv5)
			{
				return;
			}
			try
			{
				string text = Path.Combine(new string[]
				{
					Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
				});
				text = Path.Combine(new string[]
				{
					text,
					jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3
				});
				if (book.kyuhj5efdrkj43234df23 != null)
				{
					text = Path.Combine(new string[]
					{
						text,
						book.kyuhj5efdrkj43234df23
					});
				}
				else
				{
					return;
				}
				if (book.jkhjhk54x45342543fdg3nyhj != null)
				{
					text = Path.Combine(new string[]
					{
						text,
						book.jkhjhk54x45342543fdg3nyhj
					});
				}
				else
				{
					return;
				}
				if (book.jkhjg43543s435u6fhrf != null)
				{
					text = Path.Combine(new string[]
					{
						text,
						book.jkhjg43543s435u6fhrf
					});
				}
				else
				{
					return;
				}
				if (book.dsf3r3d != null)
				{
					text = Path.Combine(new string[]
					{
						text,
						book.dsf3r3d
					});
				}
				else
				{
					return;
				}
				List<int> list = new List<int>();
				int i = 0;
				while (i < book.dfgsdf354fdsgg45645564.Count)
				{
					int num = book.dfgsdf354fdsgg45645564[i];
					if (!book.fdgh45634876645fgh454.Contains(num))
					{
						// Page notes are read through this instance, while every list read or
						// changed here belongs to book.
						dfdsfds332 pageNotes = this.dfsgkdsk03429903428dui8382jdsfn832(num, false);
						if (pageNotes != null && pageNotes.dfsdf32423dfds != null && pageNotes.dfsdf32423dfds.Count > 0)
						{
							int j = 0;
							while (j < pageNotes.dfsdf32423dfds.Count)
							{
								bool flag = false;
								int k = 0;
								while (k < book.dfgrd534543.Count)
								{
									if (book.dfgrd534543[k].NoteID == pageNotes.dfsdf32423dfds[j].NoteID)
									{
										flag = true;
										break;
									}
									k++;
								}
								if (!flag && !book.dfgrd534543.Contains(pageNotes.dfsdf32423dfds[j]))
								{
									book.dfgrd534543.Add(pageNotes.dfsdf32423dfds[j]);
									if (!book.fdgh45634876645fgh454.Contains(num))
									{
										book.fdgh45634876645fgh454.Add(num);
									}
								}
								j++;
							}
						}
						else if (pageNotes != null && pageNotes.dfsdf32423dfds != null && pageNotes.dfsdf32423dfds.Count == 0 && !list.Contains(book.dfgsdf354fdsgg45645564[i]))
						{
							list.Add(book.dfgsdf354fdsgg45645564[i]);
						}
					}
					i++;
				}
				int num2 = 0;
				while (num2 < list.Count)
				{
					if (book.dfgsdf354fdsgg45645564.Contains(list[num2]))
					{
						book.dfgsdf354fdsgg45645564.Remove(list[num2]);
					}
					num2++;
				}
				if (book.dfgrd534543.Count > 0)
				{
					book.dfgrd534543.Sort();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Renders large bitmaps for up to about ten of the given pages into the shared cache,
		/// keyed "{dsf3r3d}_{page}_big.bmp". It first evicts part of the cache once it holds more
		/// than 20 entries.
		/// </summary>
		public void asfdsaj32842838sdjfjkjiu3298usfs32(List<int> lst1)
		{
			if (!this.dfgdffdlgfdpp32mrbvcomo4er)
			{
				this.fgddgmopo45io300dfgbvcvji9045i34();
			}
			// An empty list does nothing. A null list throws here.
			if (lst1.Count == 0)
			{
				return;
			}
			List<int> list = new List<int>();
			// With a non-empty cache, only pages not yet cached are chosen. The check runs after
			// adding, so up to 11 pages can be chosen. For example, 15 uncached pages yield 11.
			if (dfsdfderew.hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd.Count > 0)
			{
				int i = 0;
				while (i < lst1.Count)
				{
					string item = this.dsf3r3d.ToString() + "_" + lst1[i].ToString() + "_big.bmp";
					if (!dfsdfderew.hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd.Keys.Contains(item))
					{
						list.Add(lst1[i]);
						if (list.Count > 10)
						{
							break;
						}
					}
					i++;
				}
			}
			else
			{
				// With an empty cache, the first ten pages are taken without checking keys. For
				// example, 4 pages yield 4 and 15 pages yield 10.
				int num = lst1.Count;
				if (num > 10)
				{
					num = 10;
				}
				list.AddRange(lst1.GetRange(0, num));
			}
			if (list.Count > 0)
			{
				// Eviction removes the larger of 10 and the chosen count, but never more than the
				// cache holds. For example, with 25 cached entries and 3 chosen pages, 10 are
				// removed, leaving 15, then 18 after adding. With 11 chosen pages, 11 are removed
				// and the cache returns to 25.
				int num2 = 20;
				if (dfsdfderew.hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd.Count > num2)
				{
					int num3 = num2 / 2;
					if (num3 < list.Count)
					{
						num3 = list.Count;
					}
					if (num3 > dfsdfderew.hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd.Count)
					{
						num3 = dfsdfderew.hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd.Count;
					}
					// Keys are copied out first because removing entries while enumerating the
					// collection would break the enumeration. The victims are whichever keys the
					// enumeration yields first.
					List<string> list2 = new List<string>();
					foreach (KeyValuePair<string, sdfjmsi3io2jijdkfjds> keyValuePair in dfsdfderew.hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd)
					{
						list2.Add(keyValuePair.Key);
						if (list2.Count >= num3)
						{
							break;
						}
					}
					for (int j = 0; j < list2.Count; j++)
					{
						dfsdfderew.hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd.Remove(list2[j]);
					}
				}
				int k = 0;
				while (k < list.Count)
				{
					string key = this.dsf3r3d.ToString() + "_" + list[k].ToString() + "_big.bmp";
					if (!dfsdfderew.hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd.Keys.Contains(key))
					{
						// A null render result is not cached, so that page is tried again on a
						// later call.
						sdfjmsi3io2jijdkfjds image = this.sdjfhj32829389dsfjhji2384df32dsf(list[k], true, true, false, false, false, true, false);
						if (image != null)
						{
							dfsdfderew.hdsfjjsdjfij9i32uj4ijdsf8734823jdsjfjsd.Add(key, image);
						}
					}
					k++;
				}
			}
		}

		/// <summary>
		/// Returns the PDF's top-level outline entries as sdfji324ikjksdjfss items appended to
		/// fdgds435sfg453. It returns null when gfhgf5645654fghgf or a path part is missing, the
		/// file is absent, or the load fails.
		/// </summary>
		public List<sdfji324ikjksdjfss> afdsji3i42u3i98897482823jhdfsuhu23432()
		{
			if (this.gfhgf5645654fghgf == null)
			{
				return null;
			}
			// A non-empty list is returned as is. An empty one, such as for a PDF without
			// bookmarks, is read again on every call.
			if (this.fdgds435sfg453 != null && this.fdgds435sfg453.Count > 0)
			{
				return this.fdgds435sfg453;
			}
			PDFLibrary pdflibrary = new PDFLibrary(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfj3ij9w9sd9jk399dmk3);
			if (pdflibrary == null)
			{
				return null;
			}
			pdflibrary.UnlockKey(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);
			if (this.kyuhj5efdrkj43234df23 == null || this.jkhjhk54x45342543fdg3nyhj == null || this.jkhjg43543s435u6fhrf == null || this.gfhgf5645654fghgf == null)
			{
				return null;
			}
			// The lock keeps this load from overlapping with the other outline readers on the same
			// book.
			lock (this.dfgdf45435dfgg43)
			{
				string text = Path.Combine(new string[]
				{
					Path.Combine(new string[]
					{
						Path.Combine(new string[]
						{
							Path.Combine(new string[]
							{
								jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d,
								this.kyuhj5efdrkj43234df23
							}),
							this.jkhjhk54x45342543fdg3nyhj
						}),
						this.jkhjg43543s435u6fhrf
					}),
					this.gfhgf5645654fghgf
				});
				// A missing file sets dgf43543fdgfdf before returning null.
				if (text != null && !new FileInfo(text).Exists)
				{
					this.dgf43543fdgfdf = true;
					return null;
				}
				if (pdflibrary.Unlocked() == 1)
				{
					// LoadFromFile returns 0 on failure, so that case skips to the release at the
					// end. dfg345dfgdf goes in as its second argument.
					int num = pdflibrary.LoadFromFile(text, this.dfg345dfgdf);
					if (num != 0)
					{
						pdflibrary.SelectDocument(num);
						// A handle of 0 means there is no outline. The walk covers the first entry
						// and then up to 200 siblings, so at most 201 entries are read. Children
						// are handed to asfjkji32u43298f98983423jhjjds2sd through the entry's
						// asdfs4523432df32.
						int num2 = pdflibrary.GetFirstOutline();
						if (num2 != 0)
						{
							string text2 = pdflibrary.OutlineTitle(num2);
							sdfji324ikjksdjfss outline = new sdfji324ikjksdjfss();
							if (text2 != null)
							{
								// The title passes through the two cleaning helpers and then
								// SecurityElement.Escape, which turns <, >, &, " and ' into XML
								// entities. Entries with a null title are left out entirely.
								outline.asdf3423dsfsd = SecurityElement.Escape(sfd3423gfndofsg093o24i23idfi9923(adfsjkj329327487disuisfdjn34299sdf23(text2)));
								outline.sdfs3432fds = pdflibrary.GetOutlinePage(num2);
								outline.sdfs3423dsfsdfds = num2;
								this.asfjkji32u43298f98983423jhjjds2sd(ref outline.asdfs4523432df32, pdflibrary, num2);
								this.fdgds435sfg453.Add(outline);
							}
							int num3 = pdflibrary.GetNextOutline(num2);
							for (int i = 0; i < 200; i++)
							{
								if (num3 == 0)
								{
									break;
								}
								string text3 = pdflibrary.OutlineTitle(num3);
								sdfji324ikjksdjfss nextOutline = new sdfji324ikjksdjfss();
								if (text3 != null)
								{
									nextOutline.asdf3423dsfsd = SecurityElement.Escape(sfd3423gfndofsg093o24i23idfi9923(adfsjkj329327487disuisfdjn34299sdf23(text3)));
									nextOutline.sdfs3432fds = pdflibrary.GetOutlinePage(num3);
									nextOutline.sdfs3423dsfsdfds = num3;
									this.asfjkji32u43298f98983423jhjjds2sd(ref nextOutline.asdfs4523432df32, pdflibrary, num3);
									this.fdgds435sfg453.Add(nextOutline);
								}
								num3 = pdflibrary.GetNextOutline(num3);
							}
						}
						// The library is released before the list is returned, because the items
						// hold only copied strings, page numbers and handles.
						pdflibrary.LibraryVersion();
						pdflibrary.ReleaseLibrary();
						return this.fdgds435sfg453;
					}
				}
			}
			// Release path for a locked library or a failed load.
			if (pdflibrary != null)
			{
				pdflibrary.LibraryVersion();
				pdflibrary.ReleaseLibrary();
				pdflibrary = null;
			}
			return null;
		}

		/// <summary>
		/// Loads outline titles and their pages into the parallel lists dfgdgd43534fdgdf and
		/// fghd345dfg345334, and stores the page count. It does this once per book, guarded by
		/// fgh43486bgrd4.
		/// </summary>
		public void afdsaj23498284238usdijij32i42388usdf343()
		{
			if (!this.dfgdffdlgfdpp32mrbvcomo4er)
			{
				this.fgddgmopo45io300dfgbvcvji9045i34();
			}
			// The call returns at once when there is no file name, the book is already loaded, or
			// fdgfds4536437564gfdfg433 is set.
			if (this.gfhgf5645654fghgf == null || this.fgh43486bgrd4 || this.fdgfds4536437564gfdfg433)
			{
				return;
			}
			this.asdjnjui83289sj3998893248udfhuh32();
			PDFLibrary pdflibrary = new PDFLibrary(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfj3ij9w9sd9jk399dmk3);
			pdflibrary.UnlockKey(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);
			if (this.kyuhj5efdrkj43234df23 == null || this.jkhjhk54x45342543fdg3nyhj == null || this.jkhjg43543s435u6fhrf == null || this.gfhgf5645654fghgf == null)
			{
				return;
			}
			lock (this.dfgdf45435dfgg43)
			{
				this.jkdfppo3por3kjldfksdf00342jdf00203();
				string text = Path.Combine(new string[]
				{
					Path.Combine(new string[]
					{
						Path.Combine(new string[]
						{
							Path.Combine(new string[]
							{
								jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d,
								this.kyuhj5efdrkj43234df23
							}),
							this.jkhjhk54x45342543fdg3nyhj
						}),
						this.jkhjg43543s435u6fhrf
					}),
					this.gfhgf5645654fghgf
				});
				if (text != null && !new FileInfo(text).Exists)
				{
					this.dgf43543fdgfdf = true;
					return;
				}
				if (pdflibrary.Unlocked() == 1)
				{
					int num = pdflibrary.LoadFromFile(text, this.dfg345dfgdf);
					if (num != 0)
					{
						pdflibrary.SelectDocument(num);
						// The information results are discarded. Only PageCount is kept, in
						// dfg435dfg345dfg43.
						pdflibrary.GetInformation(0);
						pdflibrary.GetInformation(1);
						pdflibrary.GetInformation(2);
						this.dfg435dfg345dfg43 = pdflibrary.PageCount();
						int num2 = pdflibrary.GetFirstOutline();
						if (num2 != 0)
						{
							string text2 = pdflibrary.OutlineTitle(num2);
							// Both lists are cleared only when the PDF has an outline. Without
							// one, the old entries stay.
							this.fghd345dfg345334.Clear();
							this.dfgdgd43534fdgdf.Clear();
							if (text2 != null)
							{
								text2 = SecurityElement.Escape(sfd3423gfndofsg093o24i23idfi9923(adfsjkj329327487disuisfdjn34299sdf23(text2)));
							}
							// Repeated titles are skipped, which keeps the two lists aligned by
							// index. For example, "Intro" on page 1, "Intro" on page 5 and "Ch 1"
							// on page 7 give the titles [Intro, Ch 1] and the pages [1, 7].
							if (text2 != null && !this.dfgdgd43534fdgdf.Contains(text2))
							{
								this.fghd345dfg345334.Add(pdflibrary.GetOutlinePage(num2));
								this.dfgdgd43534fdgdf.Add(text2);
							}
							int num3 = pdflibrary.GetNextOutline(num2);
							for (int i = 0; i < 200; i++)
							{
								if (num3 == 0)
								{
									break;
								}
								string text3 = pdflibrary.OutlineTitle(num3);
								if (text3 != null)
								{
									text3 = SecurityElement.Escape(sfd3423gfndofsg093o24i23idfi9923(adfsjkj329327487disuisfdjn34299sdf23(text3)));
								}
								if (text3 != null && !this.dfgdgd43534fdgdf.Contains(text3))
								{
									this.fghd345dfg345334.Add(pdflibrary.GetOutlinePage(num3));
									this.dfgdgd43534fdgdf.Add(text3);
								}
								num3 = pdflibrary.GetNextOutline(num3);
							}
						}
						this.asfshfjshj2ui34uijhdfsiu823883djijdisjf();
						// Marking the book loaded makes later calls return at the guard.
						this.fgh43486bgrd4 = true;
						pdflibrary.RemoveDocument(pdflibrary.SelectedDocument());
					}
					// A file that exists but fails to load is still marked loaded, so it is not
					// retried. Only a missing file sets dgf43543fdgfdf.
					if (num == 0 && text != null)
					{
						if (new FileInfo(text).Exists)
						{
							this.fgh43486bgrd4 = true;
							this.dgf43543fdgfdf = false;
						}
						else
						{
							this.dgf43543fdgfdf = true;
						}
					}
				}
				if (pdflibrary != null)
				{
					pdflibrary.LibraryVersion();
					pdflibrary.ReleaseLibrary();
					pdflibrary = null;
				}
				// fdgfds4536437564gfdfg433 is cleared on every path that reaches this point,
				// including when the library did not unlock.
				this.fdgfds4536437564gfdfg433 = false;
			}
		}

		/// <summary>
		/// Resets fghfdg54645ghfg and dfgt457645dfgd43, then requests an import of this book when
		/// it has a file name and either fgh43486bgrd4 or fgh5776gf33 is false.
		/// </summary>
		public void sjdfjk32492398889sdfji3248sdfuiu342()
		{
			if (!this.dfgdffdlgfdpp32mrbvcomo4er)
			{
				this.fgddgmopo45io300dfgbvcvji9045i34();
			}
			this.fghfdg54645ghfg = false;
			this.dfgt457645dfgd43 = 0;
			// Both branches send the same single-book ImportFileArg, so at most one request is
			// made per call.
			if (this.gfhgf5645654fghgf != null && !this.fgh43486bgrd4)
			{
				this.fghfdg54645ghfg = false;
				ImportFileArg importFileArg = new ImportFileArg();
				importFileArg.BookList.Add(this);
				jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(importFileArg);
				return;
			}
			if (this.gfhgf5645654fghgf != null && !this.fgh5776gf33)
			{
				this.fghfdg54645ghfg = false;
				ImportFileArg importFileArg2 = new ImportFileArg();
				importFileArg2.BookList.Add(this);
				jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(importFileArg2);
			}
		}

		/// <summary>
		/// When the same import condition as above holds, it resets the import counters and clears
		/// dfgredg43534gfh453634534. It always empties sfdko3o43030fmmb003mf003od.
		/// </summary>
		public void asdfaij32483dsfhuhu2343298s9fj234()
		{
			if (!this.dfgdffdlgfdpp32mrbvcomo4er)
			{
				this.fgddgmopo45io300dfgbvcvji9045i34();
			}
			if (this.gfhgf5645654fghgf != null && !this.fgh43486bgrd4 || (this.gfhgf5645654fghgf != null && !this.fgh5776gf33))
			{
				this.fghfdg54645ghfg = false;
				this.dfgdf4534dfg7456bv43534dfg345re = 0;
				this.dfgt457645dfgd43 = 0;
				this.dfgredg43534gfh453634534.Clear();
			}
			if (this.sfdko3o43030fmmb003mf003od != null)
			{
				for (int i = 0; i < this.sfdko3o43030fmmb003mf003od.Count; i++)
				{
					if (this.sfdko3o43030fmmb003mf003od[i] != null)
					{
						// Clearing each item's sdfsd34235fgrs33 first drops that reference, even
						// when the item object is still held somewhere else.
						this.sfdko3o43030fmmb003mf003od[i].sdfsd34235fgrs33 = null;
						this.sfdko3o43030fmmb003mf003od[i] = null;
					}
				}
				this.sfdko3o43030fmmb003mf003od.Clear();
			}
		}

		/// <summary>
		/// Does the same as sjdfjk32492398889sdfji3248sdfuiu342, and also clears hjhgfu7yu first.
		/// </summary>
		public void afdsjiu3249098udf8u8u324hjjdfhhu234()
		{
			if (!this.dfgdffdlgfdpp32mrbvcomo4er)
			{
				this.fgddgmopo45io300dfgbvcvji9045i34();
			}
			this.fghfdg54645ghfg = false;
			this.dfgt457645dfgd43 = 0;
			this.hjhgfu7yu = false;
			if (this.gfhgf5645654fghgf != null && !this.fgh43486bgrd4)
			{
				this.fghfdg54645ghfg = false;
				ImportFileArg importFileArg = new ImportFileArg();
				importFileArg.BookList.Add(this);
				jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(importFileArg);
				return;
			}
			if (this.gfhgf5645654fghgf != null && !this.fgh5776gf33)
			{
				this.fghfdg54645ghfg = false;
				ImportFileArg importFileArg2 = new ImportFileArg();
				importFileArg2.BookList.Add(this);
				jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(importFileArg2);
			}
		}

		/// <summary>
		/// Reloads outline titles and pages and the page count, then calls
		/// asfdsajiu32488dsfjij3i4j238udsfu32423df. It returns true only when the PDF loaded, and
		/// skips the fgh43486bgrd4 guard that afdsaj23498284238usdijij32i42388usdf343 uses.
		/// </summary>
		public bool sdfhj3298837428ujdhfjhs8723()
		{
			if (!this.dfgdffdlgfdpp32mrbvcomo4er)
			{
				this.fgddgmopo45io300dfgbvcvji9045i34();
			}
			if (this.gfhgf5645654fghgf == null)
			{
				return false;
			}
			this.asdjnjui83289sj3998893248udfhuh32();
			// jkdfppo3por3kjldfksdf00342jdf00203 runs here and runs again inside the lock.
			this.jkdfppo3por3kjldfksdf00342jdf00203();
			PDFLibrary pdflibrary = new PDFLibrary(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfj3ij9w9sd9jk399dmk3);
			if (pdflibrary == null)
			{
				return false;
			}
			pdflibrary.UnlockKey(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);
			if (this.kyuhj5efdrkj43234df23 == null || this.jkhjhk54x45342543fdg3nyhj == null || this.jkhjg43543s435u6fhrf == null)
			{
				return false;
			}
			lock (this.dfgdf45435dfgg43)
			{
				this.jkdfppo3por3kjldfksdf00342jdf00203();
				string text = Path.Combine(new string[]
				{
					Path.Combine(new string[]
					{
						Path.Combine(new string[]
						{
							Path.Combine(new string[]
							{
								jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d,
								this.kyuhj5efdrkj43234df23
							}),
							this.jkhjhk54x45342543fdg3nyhj
						}),
						this.jkhjg43543s435u6fhrf
					}),
					this.gfhgf5645654fghgf
				});
				// A missing file returns false without setting dgf43543fdgfdf.
				if (!new FileInfo(text).Exists)
				{
					return false;
				}
				if (pdflibrary.Unlocked() == 1)
				{
					int num = pdflibrary.LoadFromFile(text, this.dfg345dfgdf);
					if (num != 0)
					{
						pdflibrary.SelectDocument(num);
						pdflibrary.GetInformation(0);
						pdflibrary.GetInformation(1);
						pdflibrary.GetInformation(2);
						this.dfg435dfg345dfg43 = pdflibrary.PageCount();
						int num2 = pdflibrary.GetFirstOutline();
						if (num2 != 0)
						{
							string text2 = pdflibrary.OutlineTitle(num2);
							if (text2 != null)
							{
								text2 = SecurityElement.Escape(sfd3423gfndofsg093o24i23idfi9923(adfsjkj329327487disuisfdjn34299sdf23(text2)));
							}
							// The lists are not cleared here, so titles from an earlier load
							// remain. A title already present is skipped even if it now points to
							// another page.
							if (text2 != null && !this.dfgdgd43534fdgdf.Contains(text2))
							{
								this.fghd345dfg345334.Add(pdflibrary.GetOutlinePage(num2));
								this.dfgdgd43534fdgdf.Add(text2);
							}
							int num3 = pdflibrary.GetNextOutline(num2);
							for (int i = 0; i < 200; i++)
							{
								if (num3 == 0)
								{
									break;
								}
								string text3 = pdflibrary.OutlineTitle(num3);
								if (text3 != null)
								{
									text3 = SecurityElement.Escape(sfd3423gfndofsg093o24i23idfi9923(adfsjkj329327487disuisfdjn34299sdf23(text3)));
								}
								if (text3 != null && !this.dfgdgd43534fdgdf.Contains(text3))
								{
									this.fghd345dfg345334.Add(pdflibrary.GetOutlinePage(num3));
									this.dfgdgd43534fdgdf.Add(text3);
								}
								num3 = pdflibrary.GetNextOutline(num3);
							}
						}
						this.asfshfjshj2ui34uijhdfsiu823883djijdisjf();
						this.fgh43486bgrd4 = true;
						pdflibrary.RemoveDocument(pdflibrary.SelectedDocument());
					}
					else
					{
						// On a failed load the same flags as in the other loader are set, and the
						// method still returns false.
						if (num == 0 && text != null)
						{
							if (new FileInfo(text).Exists)
							{
								this.fgh43486bgrd4 = true;
								this.dgf43543fdgfdf = false;
							}
							else
							{
								this.dgf43543fdgfdf = true;
							}
						}
						return false;
					}
				}
				else
				{
					return false;
				}
				// On success the library is released and the variable set to null inside the lock.
				if (pdflibrary != null)
				{
					pdflibrary.LibraryVersion();
					pdflibrary.ReleaseLibrary();
					pdflibrary = null;
				}
			}
			// Runs outside the lock and only after a successful load.
			this.asfdsajiu32488dsfjij3i4j238udsfu32423df();
			if (pdflibrary != null)
			{
				pdflibrary.LibraryVersion();
				pdflibrary.ReleaseLibrary();
				pdflibrary = null;
			}
			return true;
		}

		/// <summary>
		/// Moves a book's stored data from the old id dfsdf432fdkgfnmskjsndfu893u849u2398928 to the
		/// current id dsf3r3d. It moves the data folder and the PDF, deletes the old XML, and then
		/// calls mnvjjewnj8328477328774328hdsjjs(false).
		/// </summary>
		public void sdfsdfdsjjh3234890890dsfjkj4i3j23()
		{
			if (!this.dfgdffdlgfdpp32mrbvcomo4er)
			{
				this.fgddgmopo45io300dfgbvcvji9045i34();
			}
			if (this.dsf3r3d == null)
			{
				return;
			}
			string text = Path.Combine(new string[]
			{
				Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
			});
			text = Path.Combine(new string[]
			{
				text,
				jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3
			});
			if (this.kyuhj5efdrkj43234df23 != null)
			{
				text = Path.Combine(new string[]
				{
					text,
					this.kyuhj5efdrkj43234df23
				});
			}
			else
			{
				return;
			}
			if (this.jkhjhk54x45342543fdg3nyhj != null)
			{
				text = Path.Combine(new string[]
				{
					text,
					this.jkhjhk54x45342543fdg3nyhj
				});
			}
			else
			{
				return;
			}
			if (this.jkhjg43543s435u6fhrf != null)
			{
				text = Path.Combine(new string[]
				{
					text,
					this.jkhjg43543s435u6fhrf
				});
			}
			else
			{
				return;
			}
			// Without both ids there is nothing to rename.
			if (this.dsf3r3d == null || this.dfsdf432fdkgfnmskjsndfu893u849u2398928 == null)
			{
				return;
			}
			string text2 = null;
			if (this.dfsdf432fdkgfnmskjsndfu893u849u2398928 != null)
			{
				text2 = Path.Combine(new string[]
				{
					text,
					this.dfsdf432fdkgfnmskjsndfu893u849u2398928
				});
			}
			string text3 = Path.Combine(new string[]
			{
				text,
				this.dsf3r3d
			});
			if (text2 == null || text3 == null)
			{
				return;
			}
			// DirectoryInfo.MoveTo throws when the target already exists. The error is hidden, and
			// the later steps still run.
			DirectoryInfo directoryInfo = new DirectoryInfo(text2);
			if (directoryInfo.Exists)
			{
				try
				{
					directoryInfo.MoveTo(text3);
				}
				catch
				{
				}
			}
			// By this point jkhjg43543s435u6fhrf is known to be non-null, because the earlier
			// check already returned on null.
			string text4 = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
			if (this.kyuhj5efdrkj43234df23 != null)
			{
				text4 = Path.Combine(new string[]
				{
					text4,
					this.kyuhj5efdrkj43234df23
				});
			}
			else
			{
				return;
			}
			if (this.jkhjhk54x45342543fdg3nyhj != null)
			{
				text4 = Path.Combine(new string[]
				{
					text4,
					this.jkhjhk54x45342543fdg3nyhj
				});
			}
			else
			{
				return;
			}
			if (this.jkhjg43543s435u6fhrf != null)
			{
				text4 = Path.Combine(new string[]
				{
					text4,
					this.jkhjg43543s435u6fhrf
				});
			}
			string fileName = Path.Combine(new string[]
			{
				text4,
				this.dfsdf432fdkgfnmskjsndfu893u849u2398928 + ".pdf"
			});
			string fileName2 = Path.Combine(new string[]
			{
				text4,
				this.dsf3r3d + ".pdf"
			});
			// The PDF is renamed from "{old}.pdf" to "{new}.pdf" in the same folder. If the new
			// name already exists, the move throws quietly and the old file stays.
			FileInfo fileInfo = new FileInfo(fileName);
			if (fileInfo.Exists)
			{
				try
				{
					fileInfo.MoveTo(fileName2);
				}
				catch
				{
				}
			}
			// The old XML is deleted rather than renamed, and a failed delete is ignored.
			string text5 = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
			if (this.kyuhj5efdrkj43234df23 != null)
			{
				text5 = Path.Combine(new string[]
				{
					text5,
					this.kyuhj5efdrkj43234df23
				});
			}
			if (this.jkhjhk54x45342543fdg3nyhj != null)
			{
				text5 = Path.Combine(new string[]
				{
					text5,
					this.jkhjhk54x45342543fdg3nyhj
				});
			}
			if (this.jkhjg43543s435u6fhrf != null)
			{
				text5 = Path.Combine(new string[]
				{
					text5,
					this.jkhjg43543s435u6fhrf
				});
			}
			text5 = Path.Combine(new string[]
			{
				text5,
				this.dfsdf432fdkgfnmskjsndfu893u849u2398928 + ".xml"
			});
			FileInfo fileInfo2 = new FileInfo(text5);
			if (fileInfo2.Exists)
			{
				try
				{
					fileInfo2.Delete();
				}
				catch
				{
				}
			}
			this.mnvjjewnj8328477328774328hdsjjs(false);
		}

		/// <summary>
		/// Assigns dsf3r3d a new id made of "Book", two NextRandomNumber values and the current
		/// tick count, passed through CleanId. It repeats until the id is not in lst.
		/// </summary>
		public void sdfsji3249839809dsjjfikjj32894dsfs(List<string> lst)
		{
			if (!this.dfgdffdlgfdpp32mrbvcomo4er)
			{
				this.fgddgmopo45io300dfgbvcvji9045i34();
			}
			DateTime now = DateTime.Now;
			// For example, random values 5 and 9 with 1000 ticks give "Book510009" before
			// cleaning.
			string text = "Book" + drfreew.NextRandomNumber + now.Ticks.ToString() + drfreew.NextRandomNumber;
			text = stringClean.CleanId(text);
			if (text != null && lst != null && lst.Count > 0)
			{
				// Each retry draws new random values and ticks. A null or empty lst skips the
				// check.
				while (lst.Contains(text))
				{
					now = DateTime.Now;
					text = "Book" + drfreew.NextRandomNumber + now.Ticks.ToString() + drfreew.NextRandomNumber;
					text = stringClean.CleanId(text);
				}
			}
			this.dsf3r3d = text;
		}

		/// <summary>
		/// Replaces the book's PDF with the file at fgh5654gfhfgh45, when that file exists. The old
		/// file is deleted before the move, because MoveTo fails when the target exists. If the move
		/// then fails, the book is left with no PDF and the error is hidden.
		/// </summary>
		public void asdfsdajjj32492934892389dsjijsdfis()
		{
			// The method does nothing unless gfhfghfghg is set. Clearing it after the file is in
			// place makes later calls do nothing.
			if (this.gfhfghfghg == null)
			{
				return;
			}
			try
			{
				// The target uses the same folder chain as the outline loaders, with the file
				// named "{dsf3r3d}.pdf".
				string path = Path.Combine(new string[]
				{
					Path.Combine(new string[]
					{
						Path.Combine(new string[]
						{
							Path.Combine(new string[]
							{
								jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d,
								this.kyuhj5efdrkj43234df23
							}),
							this.jkhjhk54x45342543fdg3nyhj
						}),
						this.jkhjg43543s435u6fhrf
					}),
					this.dsf3r3d + ".pdf"
				});
				FileInfo fileInfo = new FileInfo(path);
				FileInfo fileInfo2 = new FileInfo(this.fgh5654gfhfgh45);
				if (fileInfo2 != null && fileInfo2.Exists)
				{
					if (fileInfo != null && fileInfo.Exists)
					{
						fileInfo.Delete();
					}
					fileInfo2.MoveTo(path);
					this.gfhfghfghg = null;
				}
				else if (fileInfo != null && fileInfo.Exists)
				{
					// An earlier load already moved the file in, but the cleared name was not
					// saved.
					this.gfhfghfghg = null;
				}
			}
			catch
			{
			}
		}
	}
}
