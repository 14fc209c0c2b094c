/*
 * Each method searches one of three collections for the first entry whose Tag, as a string, equals
 * the given id, then resets that entry. A null id returns at once, and no match changes nothing.
 * Each loop returns after its first match, so a duplicate Tag in a later entry is left as it is.
 */
using System;

namespace SyleVia
{
    public partial class fdserwezdsfe
    {
        public void y56yfdg4342(String id)
        {
            if (id == null)
            {
                return;
            }

            for (int a = 0; a < this.dfgdf345435.Count; a++)
            {
                // Entries with a null Tag are skipped before ToString is called. The comparison is
                // exact string equality.
                if (this.dfgdf345435[a].Tag != null &&
                    this.dfgdf345435[a].Tag.ToString() == id)
                {
                    // Because Tag is cleared, calling again with the same id finds no match.
                    this.dfgdf345435[a].Tag = null;

                    this.dfgdf345435[a].IsWorkingOnData = false;
                    this.dfgdf345435[a].IsWorkingOnBackgroundUI = false;

                    this.dfgdf345435[a].ContextMenu = null;
                    return;
                }
            }
        }
        public void dfgdfg4534(String id)
        {
            if(id == null)
            {
                return; 
            }

            // The search and reset work the same way as in y56yfdg4342, applied to sfdsagrtytrytr.
            for (int a = 0; a < this.sfdsagrtytrytr.Count; a++)
            {
                if (this.sfdsagrtytrytr[a].Tag != null &&
                    this.sfdsagrtytrytr[a].Tag.ToString() == id)
                {
                    this.sfdsagrtytrytr[a].Tag = null;

                    this.sfdsagrtytrytr[a].IsWorkingOnBackgroundUI = false;
                    this.sfdsagrtytrytr[a].IsWorkingOnData = false;

                    this.sfdsagrtytrytr[a].ContextMenu = null;
                    return;
                }
            }
        }

        public void  fdgfdgfd(String id)
        {
            if (id == null)
            {
                return;
            }
            for (int a = 0; a < this.sfsdrfsdfrerewr.Count; a++)
            {
                if (this.sfsdrfsdfrerewr[a].Tag != null &&
                    this.sfsdrfsdfrerewr[a].Tag.ToString() == id)
                {
                    this.sfsdrfsdfrerewr[a].Tag = null;

                    // jkdfppo3por3kjldfksdf00342jdf00203 runs only when ew4r324dsfsd is set. It
                    // has to run before the field is nulled below.
                    if(this.sfsdrfsdfrerewr[a].ew4r324dsfsd != null)
                    {
                        this.sfsdrfsdfrerewr[a].ew4r324dsfsd.jkdfppo3por3kjldfksdf00342jdf00203();    
                    }
                    this.sfsdrfsdfrerewr[a].sdfs3432dfgsdfsfd32sfds = false;

                    this.sfsdrfsdfrerewr[a].ew4r324dsfsd = null;
                    this.sfsdrfsdfrerewr[a].ContextMenu = null;
                    this.sfsdrfsdfrerewr[a].HidePageNumLabel();
                    
                    

                    this.sfsdrfsdfrerewr[a].sdfserwerwesfewr();
                    this.sfsdrfsdfrerewr[a].rewrwe();
                    this.sfsdrfsdfrerewr[a].reowooswelwser();
                    this.sfsdrfsdfrerewr[a].erwerwerewrwe();
                    return;
                }
            }
        }
    }
}
