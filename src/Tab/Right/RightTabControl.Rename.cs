/*
 * Renames a book shown in a right tab item. It reads the edited text from the TextBlock found
 * under the item by its Tag, then finds the matching top category and subcategory in
 * allLibs.dsfoo32ro32o90s3 by id. The name is made unique among the other books' names in that
 * subcategory and written to the book entry. The same name is copied into the matching entry of
 * sdfsdf34dsfds, and a RenameBookCommandItem carrying the old and new names is enqueued on the
 * main window's file command stack.
 */
using SyleVia.BookData;
using SyleVia.Controls;
using SyleVia.Tab.Left;
using SyleVia.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SyleVia.Tab.Right
{
	public partial class RightTabControl : TabControl, IDisposable
	{
		public void UpdateSelectedItemName(string oldText, RightTabItem lti, string selectedTopCatId, string selectedSubCatId)
		{
			// Returns with nothing changed when the item or its Tag is missing, or when no
			// TextBlock named by the Tag exists under the item; the Tag also serves as the book id
			// compared below.
			if (lti == null
				|| lti.Tag == null
				|| !(UIChildFinder.FindChild(lti, lti.Tag.ToString()) is TextBlock content)) return;
			allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
			// Only the first top category whose id equals selectedTopCatId is processed; the final
			// break ends the scan even if no subcategory matched.
			for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
			{
				if(allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd != selectedTopCatId) continue;
				//finding the correct topCat.
				allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
				for (int s = 0; s < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; s++)
				{
					if(allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[s].fdgs4dfgdfg != selectedSubCatId) continue;
					//finding correct subCat
					allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[s].dfgshgddfgd();
					
					// Collects each distinct name of the other books in this subcategory, the set
					// the new name must not collide with.
					var namesSearched = new List<string>();
					for (int ni = 0; ni < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[s].sdf34dsfsd.Count; ni++)
					{
						//adding all current names but this book's own
						if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[s].sdf34dsfsd[ni].dsf3r3d != lti.Tag.ToString() && !namesSearched.Contains(allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[s].sdf34dsfsd[ni].sdfsdfe)) namesSearched.Add(allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[s].sdf34dsfsd[ni].sdfsdfe);
					}
					for (int t = 0; t < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[s].sdf34dsfsd.Count; t++)
					{
						if(allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[s].sdf34dsfsd[t].dsf3r3d != lti.Tag.ToString()) continue;
						allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[s].sdf34dsfsd[t].fgddgmopo45io300dfgbvcvji9045i34();
						// Long names are cut to exactly MAX_NAME_LENGTH characters: with a limit
						// of 100, the first 80 characters, "..." and the last 17 are kept, 80 + 3
						// + 17 = 100.
						if (content.Text.Length > Utilities.Utilities.MAX_NAME_LENGTH) content.Text = content.Text.Substring(0, Utilities.Utilities.MAX_NAME_LENGTH - 20) + "..." + content.Text.Substring(content.Text.Length - 17, 17);
						// The book's own current name is left out of the list, so an unchanged
						// title keeps its name.
						content.Text = Utilities.Utilities.FindNextName(content.Text, namesSearched);
						allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[s].sdf34dsfsd[t].sdfsdfe = content.Text;
						allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[s].sdf34dsfsd[t].asfdsajiu32488dsfjij3i4j238udsfu32423df();
						// The flag is raised only while the command is built and enqueued, then
						// cleared.
						FileCommandStack.IsWorkingOnFiles = true;
						RenameBookCommandItem ccc = new RenameBookCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack)
						{
							TabType = TabControlType.RightTabControl,
							CreatedTimeTick = DateTime.Now.Ticks,
							BookID = lti.Tag.ToString(),
							LibID = allLibs.sdfsdf32343232sdf32,
							TopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd,
							SubCatID = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg,
							RenamedName = content.Text
						};
						// A null or empty old name is recorded as a single space.
						if (string.IsNullOrEmpty(oldText)) ccc.OrigName = " ";
						else ccc.OrigName = oldText;
						if (Tag != null) ccc.TabControlID = Tag.ToString();
						if (lti.Tag != null) ccc.TabItemID = lti.Tag.ToString();
						(Application.Current.MainWindow as mainWindow)?.MyFileCommandStack.Enqueue(ccc);
						FileCommandStack.IsWorkingOnFiles = false;
						break;
					}
					// Copies the final name into the matching entry of the second list so both
					// lists hold the same text.
					for (int t = 0; t < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[s].sdfsdf34dsfds.Count; t++)
					{
						if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[s].sdfsdf34dsfds[t].ID != lti.Tag.ToString()) continue;
						allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[s].sdfsdf34dsfds[t].Name = content.Text;
						break;
					}
					// Runs once for the processed subcategory after both lists are updated, even
					// when no book entry matched.
					allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[s].dfgdsfg454fdg454();
					break;
				}
				break;
			}
		}
	}
}
