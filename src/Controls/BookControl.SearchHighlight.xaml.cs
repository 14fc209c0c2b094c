/*
 * Draws a pending search hit, held in SearchTextBox.myHighlight, onto this book's shown page by
 * working out which word of the page's laid-out text best matches it. ShowPendingSearchHighlight
 * runs once the page image is complete and hands over to ShowSearchHighlight only when the hit is
 * on this book's shown page. ShowSearchHighlight checks the control's state and sizes
 * SearchHighlightCanvas to the page element. It then splits the hit's Paragraph into words, keeps
 * the words that match the hit terms together with their neighbouring words, and scores every page
 * word by how well its neighbours agree. The scored list goes to dtrrererhdctret and the pending
 * hit is cleared, while early returns keep it for a later call.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SyleVia.Controls
{
    public partial class BookControl : UserControl, IDisposable
    {
        /// <summary>
        /// Called once the shown page holds its full image: draws the pending hit when it is on
        /// this book's shown page.
        /// </summary>
        private void ShowPendingSearchHighlight()
        {
            // The page test compares text: the shown page number is turned into a string and must
            // equal PageNum exactly. A PageNum with leading zeros or padding spaces would fail
            // here even though ShowSearchHighlight parses it as an int. Both objects are
            // null-checked first, and && short-circuits, so the member reads after them cannot
            // throw on a missing hit or page state.
            if (SearchTextBox.myHighlight != null && ew4r324dsfsd != null && SearchTextBox.myHighlight.BookID == ew4r324dsfsd.dsf3r3d && SearchTextBox.myHighlight.PageNum == ew4r324dsfsd.dfg43dfg4534dfg.ToString())
            {
                // UpdateLayout forces a WPF layout pass so that the RenderSize, ActualWidth and
                // ActualHeight values read by ShowSearchHighlight describe the newly loaded page
                // rather than the last measured one. Without it, the size checks there could see
                // zero or stale sizes and return early, leaving the hit pending.
                UpdateLayout();
                // ShowSearchHighlight runs its own full set of checks again before drawing
                // anything, so reaching this call does not by itself guarantee a highlight.
                ShowSearchHighlight();
            }
        }

        /// <summary>
        /// Finds the pending hit on the shown page in four stages: guard checks on the hit and the
        /// page state, sizing of SearchHighlightCanvas to the page element, extraction of matched
        /// words plus context from the hit's Paragraph, then a scan of every page word that scores
        /// each candidate and stores the winning block, line and token on each entry. The result
        /// goes to dtrrererhdctret. It can be called through ShowPendingSearchHighlight or
        /// directly, and a call after an earlier early return starts over from the first check.
        /// </summary>
        public void ShowSearchHighlight()
        {
            // Every early return before the match leaves myHighlight set, so a later call can
            // retry once the page and layout are ready. Only the empty text-block case and the end
            // of the method clear it. A note hit is shown in its note, never on the page's text.
            if (SearchTextBox.myHighlight == null || SearchTextBox.myHighlight.IsNoteHighlight)
            {
                return;
            }
            // ew4r324dsfsd and its gfhgf5645654fghgf member must both be set before anything else
            // is read from the page state.
            if (ew4r324dsfsd == null)
            {
                return;
            }
            if (ew4r324dsfsd.gfhgf5645654fghgf == null)
            {
                return;
            }
            // Each of these three flag tests ends the call while the flag has the value shown:
            // dgf43543fdgfdf true, dfg435fdgdf43 true, or
            // sdfuh8u38294832jdsfijf8932949jdfijij328udf2 false. The hit stays pending, so a later
            // call can succeed once the flags change.
            if (ew4r324dsfsd.dgf43543fdgfdf)
            {
                return;
            }
            if (ew4r324dsfsd.dfg435fdgdf43)
            {
                return;
            }
            if (!ew4r324dsfsd.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
            {
                return;
            }
            // PageNum is stored as text. A value that does not parse as a whole number ends the
            // call here with the hit still pending. foundPageNum is later used to switch pages and
            // as the first argument to the layout call sdfhjsu3429ui23ujdfij92rudsf.
            int foundPageNum = 0;
            if (!int.TryParse(SearchTextBox.myHighlight.PageNum, out foundPageNum))
            {
                return;
            }
            // igosooerweoowg is indexed by slsooejgoemg below to read the page element's rendered
            // size, so an empty list means there is nothing to size the canvas against.
            if (igosooerweoowg.Count == 0)
            {
                return;
            }
            // When the shown page is not the hit's page, upsdkoeorweosdjmsieg is called with the
            // hit's page and the flags false and true. The method does not return afterwards; it
            // carries on, and the later ID, size and text checks decide whether this call goes on
            // or returns. This step runs before the LibID, TopCatID, SubCatID and BookID
            // comparisons, so it happens for any parsable page number, even when those IDs do not
            // match.
            if (ew4r324dsfsd.dfg43dfg4534dfg != foundPageNum)
            {
                upsdkoeorweosdjmsieg(foundPageNum,false,true);
            }
            // The hit's LibID, TopCatID, SubCatID and BookID must each equal the field of
            // ew4r324dsfsd it is compared with. Any difference returns before the canvas is
            // touched, and the hit stays pending.
            if (ew4r324dsfsd.kyuhj5efdrkj43234df23 != SearchTextBox.myHighlight.LibID)
            {
                return;
            }
            if (ew4r324dsfsd.jkhjhk54x45342543fdg3nyhj != SearchTextBox.myHighlight.TopCatID)
            {
                return;
            }
            if (ew4r324dsfsd.jkhjg43543s435u6fhrf != SearchTextBox.myHighlight.SubCatID)
            {
                return;
            }
            if (ew4r324dsfsd.dsf3r3d != SearchTextBox.myHighlight.BookID)
            {
                return;
            }
            // The canvas is made visible and given ZIndex 9999, so it draws above any sibling in
            // the same panel that has a lower ZIndex. The ZIndex is set only at the moment the
            // visibility changes.
            if (SearchHighlightCanvas.Visibility != Visibility.Visible)
            {
                SearchHighlightCanvas.Visibility = Visibility.Visible;
                SearchHighlightCanvas.SetValue(Canvas.ZIndexProperty, 9999);
            }
            // The canvas is resized only when the page element has a non-zero rendered size that
            // differs from the canvas's current size. This keeps coordinates worked out for the
            // canvas in step with the page image underneath it.
            if (igosooerweoowg[slsooejgoemg].RenderSize.Height != 0 && igosooerweoowg[slsooejgoemg].RenderSize.Width != 0)
            {
                if (SearchHighlightCanvas.ActualHeight != igosooerweoowg[slsooejgoemg].RenderSize.Height || SearchHighlightCanvas.ActualWidth != igosooerweoowg[slsooejgoemg].RenderSize.Width)
                {
                    SearchHighlightCanvas.Height = igosooerweoowg[slsooejgoemg].RenderSize.Height;
                    SearchHighlightCanvas.Width = igosooerweoowg[slsooejgoemg].RenderSize.Width;
                    // UpdateLayout applies the new Height and Width at once, so the ActualHeight
                    // and ActualWidth checks just below see the new values rather than the old
                    // ones.
                    SearchHighlightCanvas.UpdateLayout();
                }
            }
            // These three checks return, keeping the hit pending, when the canvas or the page
            // element still has no size or when the two sizes still differ. That happens, for
            // example, before the element has rendered or when the resize has not taken effect
            // yet. The last check compares the double values exactly.
            if (SearchHighlightCanvas.ActualWidth == 0 || SearchHighlightCanvas.ActualHeight == 0)
            {
                return;
            }
            if (igosooerweoowg[slsooejgoemg].RenderSize.Height == 0 || igosooerweoowg[slsooejgoemg].RenderSize.Width == 0)
            {
                return;
            }
            if (SearchHighlightCanvas.ActualHeight != igosooerweoowg[slsooejgoemg].RenderSize.Height || SearchHighlightCanvas.ActualWidth != igosooerweoowg[slsooejgoemg].RenderSize.Width)
            {
                return;
            }
            // The page number and the canvas height and width are passed in that order. Afterwards
            // safnjhdsjfhui3287948u28dushfuh2dsf is read as a list of blocks. Each block has a
            // list of lines in sdfasdf34234dfe3434df34, and each line is a list of items whose
            // Text holds one word.
            ew4r324dsfsd.sdfhjsu3429ui23ujdfij92rudsf(foundPageNum, SearchHighlightCanvas.ActualHeight, SearchHighlightCanvas.ActualWidth);
            // An empty block list means the page has no text to search, so the hit is dropped
            // rather than kept for a retry.
            if (ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf.Count == 0)
            {
                SearchTextBox.myHighlight = null;
                return;
            }
            // extract and cleanse the search terms for search quality HighlightSearchResult
            string[] possibleHitTerms = SearchTextBox.myHighlight.Paragraph.ToLower().Split(new char[] { ' ', ',', '.', ':', '\t' });
            // Kept words are packed to the front of this array, and realnonspacehittermcounts
            // counts them. The slots after that count stay null.
            string[] possibleHitTermsarray = new string[possibleHitTerms.Length];
            int realnonspacehittermcounts = 0;
            for (int i = 0; i < possibleHitTerms.Length; i++)
            {
                if (!string.IsNullOrEmpty(possibleHitTerms[i]) && !string.IsNullOrWhiteSpace(possibleHitTerms[i]) && possibleHitTerms[i].Length > 0)
                {
                    possibleHitTermsarray[realnonspacehittermcounts++] = possibleHitTerms[i];
                }
            }
            // Copies the kept words into an array of exact length, so later loops can use its
            // Length as the word count and never meet the null tail.
            string[] possibleHitTermsarrayoriginal = new string[realnonspacehittermcounts];
            for (int i = 0; i < realnonspacehittermcounts; i++)
            {
                possibleHitTermsarrayoriginal[i] = possibleHitTermsarray[i];
            }
            for (int i = 0; i < realnonspacehittermcounts; i++)
            {
                // Carriage returns and line feeds are not split characters, so one word can span
                // them: "end\r\nnext" becomes "end  next" after these replacements and the trim,
                // and stays a single word with inner spaces.
                possibleHitTermsarrayoriginal[i] = possibleHitTermsarrayoriginal[i].Replace("\r", " ");
                possibleHitTermsarrayoriginal[i] = possibleHitTermsarrayoriginal[i].Replace("\n", " ");
                possibleHitTermsarrayoriginal[i] = possibleHitTermsarrayoriginal[i].Replace("\t", " ");
                possibleHitTermsarrayoriginal[i] = possibleHitTermsarrayoriginal[i].Trim();
            }
            // qualitySearch gets one TermLocString for each paragraph word that matched a hit
            // term, with that word's neighbouring words as context. pt holds the distinct matched
            // word texts and is used later to recognise page words by exact text.
            List<TermLocString> qualitySearch = new List<TermLocString>();
            List<string> pt = new List<string>();
            for (int w = 0; w < possibleHitTermsarrayoriginal.Length; w++)
            {
                // Each paragraph word is tried against the hit terms in list order. The break
                // after a match means a word is paired only with the first hit term it matches,
                // and hit terms whose term is null are never tried.
                for (int j = 0; j < SearchTextBox.myHighlight.hitTerms.Count; j++)
                {
                    if (SearchTextBox.myHighlight.hitTerms[j].term != null)
                    {
                        // Both sides are trimmed, lowercased and stripped of leading and trailing
                        // space, comma, period, colon and tab, so "Grace," and "grace" compare
                        // equal.
                        string possTrm = possibleHitTermsarrayoriginal[w].Trim().ToLower();
                        possTrm = possTrm.Trim(new char[] { ' ', ',', '.', ':', '\t' });
                        string hitTerm = SearchTextBox.myHighlight.hitTerms[j].term.Trim().ToLower();
                        hitTerm = hitTerm.Trim(new char[] { ' ', ',', '.', ':', '\t' });
                        bool condi = false;
                        // A longer paragraph word also matches when the hit term sits at a
                        // boundary inside it. Only the first occurrence is tested: it must start
                        // the word or follow a punctuation character, and must end the word or be
                        // followed by punctuation. With hitTerm "faith": "(faith)" matches (index
                        // 1 after '(', then ')'), "faith's" matches (index 0, then an apostrophe),
                        // "faithful" does not (next is 'f'), and "unfaith" does not (index 2
                        // follows 'n').
                        if (possTrm.Length > hitTerm.Length)
                        {
                            if (possTrm.Contains(hitTerm))
                            {
                                int hit = possTrm.IndexOf(hitTerm);
                                if (hit - 1 >= 0 && char.IsPunctuation(possTrm[hit - 1]))
                                {
                                    condi = true;
                                    if (hit + hitTerm.Length < possTrm.Length)
                                    {
                                        if (!char.IsPunctuation(possTrm[hit + hitTerm.Length]) || char.IsLetterOrDigit(possTrm[hit + hitTerm.Length]))
                                        {
                                            condi = false;
                                        }
                                    }
                                }
                                else if (hit == 0)
                                {
                                    condi = true;
                                    if (hit + hitTerm.Length < possTrm.Length)
                                    {
                                        if (!char.IsPunctuation(possTrm[hit + hitTerm.Length]) || char.IsLetterOrDigit(possTrm[hit + hitTerm.Length]))
                                        {
                                            condi = false;
                                        }
                                    }
                                }
                            }
                        }
                        // A match keeps the hit term exactly as stored in hitTerms, with its
                        // original case and spacing, as HitTerm, and the normalised paragraph word
                        // as Term.
                        if (condi || hitTerm == possTrm)
                        {
                            TermLocString hit = new TermLocString();
                            hit.HitTerm = SearchTextBox.myHighlight.hitTerms[j].term;
                            hit.Term = possTrm;
                            if (!pt.Contains(possTrm))
                            {
                                pt.Add(possTrm);
                            }
                            // lt walks right (w+1, w+2, ...) and rt walks left (w-1, w-2, ...), up
                            // to SampleSize steps each, so rightTokens and leftTokens are both
                            // ordered nearest first. With SampleSize 3 and w = 1 among five words
                            // [a,b,c,d,e], rightTokens becomes [c,d,e] and leftTokens becomes [a].
                            int lt = 0;
                            int rt = w;
                            for (int i = 1; i <= SampleSize; i++)
                            {
                                lt = w + i;
                                if (lt < possibleHitTermsarrayoriginal.Length)
                                {
                                    string rTk = possibleHitTermsarrayoriginal[lt].Trim(new char[] { ' ', ',', '.', ':', '\t' }).ToLower();
                                    // A neighbour that trims to empty is not added but still uses
                                    // up its step, so a side can come out shorter than SampleSize
                                    // even when more words exist further away.
                                    if (rTk != null && rTk.Length != 0 && rTk != " " && rTk != "")
                                    {
                                        hit.rightTokens.Add(rTk);
                                    }
                                }
                                rt = w - i;
                                if (rt >= 0)
                                {
                                    string lTk = possibleHitTermsarrayoriginal[rt].Trim(new char[] { ' ', ',', '.', ':', '\t' }).ToLower();
                                    if (lTk != null && lTk.Length != 0 && lTk != " " && lTk != "")
                                    {
                                        hit.leftTokens.Add(lTk);
                                    }
                                }
                                // The loop stops early once both indexes have left the array.
                                // Otherwise it always runs the full SampleSize steps.
                                if (lt >= possibleHitTermsarrayoriginal.Length)
                                {
                                    if (rt < 0)
                                    {
                                        break;
                                    }
                                }
                            }
                            // hit is a new object each time, so whether a repeat is kept out
                            // depends on how TermLocString defines equality.
                            if (!qualitySearch.Contains(hit))
                            {
                                qualitySearch.Add(hit);
                            }
                            break;

                        }
                    }

                }
                // The scan over the paragraph stops once the number of entries equals the number
                // of hit terms. It counts entries, not distinct terms. If one term matches at
                // several words and each entry is kept, the scan can stop before reaching a later
                // word for another term.
                if (qualitySearch.Count == SearchTextBox.myHighlight.hitTerms.Count)
                {
                    break;
                }
            }
            // No paragraph word matched any hit term, so there is nothing to look for on the page.
            // The call returns and the hit stays pending.
            if (qualitySearch.Count == 0)
            {
                return;
            }
            // end extraction/ cleanse
            //search by relative left and right tokens for better precision.
            for (int x = 0; x < ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf.Count; x++)
            {
                for (int a = 0; a < ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[x].sdfasdf34234dfe3434df34.Count; a++)
                {
                    for (int aa = 0; aa < ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[x].sdfasdf34234dfe3434df34[a].Count; aa++)
                    {
                        // Page words get the same trim set and lowercasing as paragraph words, so
                        // a page word equal to a matched Term is recognised through pt. A word
                        // made only of trim characters becomes the empty string.
                        string possInFile = ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[x].sdfasdf34234dfe3434df34[a][aa].Text.Trim(new char[] { ' ', ',', '.', ':', '\t' }).ToLower();
                        bool recordIt = false;
                        // An exact text match with a matched Term records the word without the
                        // boundary test below.
                        if (pt.Contains(possInFile))
                        {
                            recordIt = true;
                        }
                        else
                        {
                            // When the word is not an exact matched Term, the first entry whose
                            // Term contains it, or is contained in it, decides the outcome. The
                            // loop breaks after that entry whatever the result. The word is
                            // recorded only when it is longer than that entry's HitTerm and holds
                            // it at a boundary, under the same rule used for paragraph words. An
                            // empty word passes the containment test but fails the length test, so
                            // it is not recorded here.
                            for (int yy = 0; yy < qualitySearch.Count; yy++)
                            {
                                if (qualitySearch[yy] != null)
                                {
                                    if (qualitySearch[yy].Term.Contains(possInFile) || possInFile.Contains(qualitySearch[yy].Term))
                                    {
                                        // HitTerm is trimmed of whitespace and lowercased here.
                                        // Unlike the paragraph pass, it is not stripped of the
                                        // comma, period and colon trim set.
                                        string hitTrm = qualitySearch[yy].HitTerm.Trim().ToLower();
                                        if (possInFile.Length > hitTrm.Length)
                                        {
                                            if (possInFile.Contains(hitTrm))
                                            {
                                                int hit = possInFile.IndexOf(hitTrm);
                                                if (hit - 1 >= 0 && char.IsPunctuation(possInFile[hit - 1]))
                                                {
                                                    recordIt = true;
                                                    if (hit + hitTrm.Length < possInFile.Length)
                                                    {
                                                        if (!char.IsPunctuation(possInFile[hit + hitTrm.Length]) || char.IsLetterOrDigit(possInFile[hit + hitTrm.Length]))
                                                        {
                                                            recordIt = false;
                                                        }
                                                    }
                                                }
                                                else if (hit == 0)
                                                {
                                                    recordIt = true;
                                                    if (hit + hitTrm.Length < possInFile.Length)
                                                    {
                                                        if (!char.IsPunctuation(possInFile[hit + hitTrm.Length]) || char.IsLetterOrDigit(possInFile[hit + hitTrm.Length]))
                                                        {
                                                            recordIt = false;
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                        break;
                                    }
                                }

                            }
                        }
                        if (recordIt)
                        {
                            // t holds the page word with context gathered around it, in the same
                            // nearest-first layout as the paragraph entries, so the two can be
                            // compared position by position.
                            TermLocString t = new TermLocString();
                            t.Term = possInFile;

                            int lt = aa;
                            int rt = aa;
                            // The number of context words to collect on each side is the largest
                            // count among entries related to this word by equality or containment,
                            // capped at SampleSize. For example, related entries with 2 and 3 left
                            // words give topminLTokens 3.
                            int topminLTokens = 0;
                            int topminRTokens = 0;
                            for (int qq = 0; qq < qualitySearch.Count; qq++)
                            {
                                if (qualitySearch[qq].Term == possInFile || qualitySearch[qq].Term.Contains(possInFile) || possInFile.Contains(qualitySearch[qq].Term))
                                {
                                    if (qualitySearch[qq].rightTokens.Count > topminRTokens)
                                    {
                                        topminRTokens = qualitySearch[qq].rightTokens.Count;
                                    }
                                    if (qualitySearch[qq].leftTokens.Count > topminLTokens)
                                    {
                                        topminLTokens = qualitySearch[qq].leftTokens.Count;
                                    }
                                }
                            }
                            topminLTokens = Math.Min(topminLTokens, SampleSize);
                            topminRTokens = Math.Min(topminRTokens, SampleSize);
                            // The same line is read first: right words from aa+1 onward and left
                            // words from aa-1 backward, stopping at the line's edge. A word that
                            // trims to empty uses up a step without being added, so either side
                            // may come out short and be topped up below.
                            for (int i = 1; i <= topminRTokens; i++)
                            {
                                lt = aa + i;
                                if (lt >= ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[x].sdfasdf34234dfe3434df34[a].Count) { break; }
                                string rTk = ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[x].sdfasdf34234dfe3434df34[a][lt].Text;
                                rTk = rTk.Trim(new char[] { ' ', ',', '.', ':', '\t' }).ToLower();
                                if (rTk != null && rTk.Length != 0 && rTk != " " && rTk != "")
                                {
                                    t.rightTokens.Add(rTk);
                                }
                            }
                            for (int i = 1; i <= topminLTokens; i++)
                            {
                                rt = aa - i;
                                if (rt < 0) { break; }
                                string lTk = ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[x].sdfasdf34234dfe3434df34[a][rt].Text;
                                lTk = lTk.Trim(new char[] { ' ', ',', '.', ':', '\t' }).ToLower();
                                if (lTk != null && lTk.Length != 0 && lTk != " " && lTk != "")
                                {
                                    t.leftTokens.Add(lTk);
                                }
                            }
                            // If the line gave too little left context, earlier lines are read
                            // from their last word backward. The lines before a in block x come
                            // first, then each earlier block starting from its final line. When a
                            // is 0, ia starts at -1 and the search moves straight to block x-1.
                            // Example: topminLTokens 3, aa 1, line a holds [p,q,...] and line a-1
                            // ends [...,r,s]. The same-line pass gives [p], and this pass adds s
                            // then r, giving [p,s,r].
                            if (t.leftTokens.Count < topminLTokens)
                            {
                                int ib = x;
                                int ia = a - 1;
                                int nestedex = 0;
                                while (t.leftTokens.Count < topminLTokens && ib >= 0)
                                {
                                    while (t.leftTokens.Count < topminLTokens && ia >= 0)
                                    {
                                        // The bound Max(topminLTokens, line length) lets this loop
                                        // reach every word of the line. rt < 0 ends it at the
                                        // line's first word, and the count check ends it as soon
                                        // as enough words are gathered.
                                        for (int i = 1; i <= Math.Max(topminLTokens, ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[ib].sdfasdf34234dfe3434df34[ia].Count); i++)
                                        {
                                            rt = ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[ib].sdfasdf34234dfe3434df34[ia].Count - i;
                                            if (rt < 0) { break; }
                                            string lTk = ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[ib].sdfasdf34234dfe3434df34[ia][rt].Text;
                                            lTk = lTk.Trim(new char[] { ' ', ',', '.', ':', '\t' }).ToLower();
                                            if (lTk != null && lTk.Length != 0 && lTk != " " && lTk != "")
                                            {
                                                t.leftTokens.Add(lTk);
                                            }
                                            if (t.leftTokens.Count >= topminLTokens) { break; }
                                        }
                                        if (t.leftTokens.Count >= topminLTokens) { break; }
                                        ia = ia - 1;
                                        // nestedex counts the lines stepped over on this side,
                                        // across all blocks, and ends the search after 100000 of
                                        // them.
                                        nestedex++;
                                        if (nestedex > 100000) { break; }
                                    }
                                    if (t.leftTokens.Count >= topminLTokens)
                                    {
                                        break;
                                    }
                                    ib = ib - 1;
                                    // An earlier block with no lines gives ia = -1, so the inner
                                    // loop is skipped and the search moves on to the block before
                                    // it. Once ib drops below 0 the start of the page has been
                                    // reached, and the left side stays short.
                                    if (ib >= 0)
                                    {
                                        ia = ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[ib].sdfasdf34234dfe3434df34.Count - 1;
                                    }
                                    if (nestedex > 100000) { break; }
                                }
                            }
                            if (t.rightTokens.Count < topminRTokens)
                            {
                                int ia = a + 1;
                                int ib = x;
                                int nestedex = 0;
                                while (t.rightTokens.Count < topminRTokens && ib < ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf.Count)
                                {
                                    while (t.rightTokens.Count < topminRTokens && ia < ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[ib].sdfasdf34234dfe3434df34.Count)
                                    {
                                        // i starts at 0 because each new line is read from its
                                        // first word. The checks on lt keep the index inside the
                                        // line.
                                        for (int i = 0; i <= Math.Max(topminRTokens, ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[ib].sdfasdf34234dfe3434df34[ia].Count); i++)
                                        {
                                            lt = i;
                                            if (lt >= ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[ib].sdfasdf34234dfe3434df34[ia].Count) { break; }
                                            if (lt >= 0 && lt < ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[ib].sdfasdf34234dfe3434df34[ia].Count)
                                            {
                                                string rTk = ew4r324dsfsd.safnjhdsjfhui3287948u28dushfuh2dsf[ib].sdfasdf34234dfe3434df34[ia][lt].Text;
                                                rTk = rTk.Trim(new char[] { ' ', ',', '.', ':', '\t' }).ToLower();
                                                if (rTk != null && rTk.Length != 0 && rTk != " " && rTk != "")
                                                {
                                                    t.rightTokens.Add(rTk);
                                                }
                                            }
                                            if (t.rightTokens.Count >= topminRTokens) { break; }
                                        }
                                        if (t.rightTokens.Count >= topminRTokens) { break; }
                                        ia = ia + 1;
                                        nestedex++;
                                        if (nestedex > 100000) { break; }
                                    }
                                    if (t.rightTokens.Count >= topminRTokens)
                                    {
                                        break;
                                    }
                                    ib = ib + 1;
                                    // ia is reset to 0 for each new block. If ib has moved past
                                    // the last block, the outer condition ends the search before
                                    // ia is used.
                                    ia = 0;
                                    if (nestedex > 100000) { break; }
                                }
                            }
                            // Any exception raised while comparing or scoring is swallowed. The
                            // remaining entries for this word are then skipped, and the scan moves
                            // on to the next page word.
                            try
                            {
                                // Each entry related to this page word by equality or containment
                                // is scored against it. fCount is fresh for each entry and word.
                                // BlockNum, LineNum, TokenNum, PerfectMatchCount and FreqCount on
                                // the entry persist across page words, so each entry keeps the
                                // location chosen by the acceptance rules at the end of this loop.
                                for (int i = 0; i < qualitySearch.Count; i++)
                                {
                                    int fCount = 0;
                                    // The relation is checked in both directions, so an entry
                                    // whose Term is "faith's" relates to a page word "faith" and
                                    // the other way round.
                                    if (qualitySearch[i].Term == t.Term || t.Term.Contains(qualitySearch[i].Term) || qualitySearch[i].Term.Contains(t.Term))
                                    {
                                        //try a sync match as often the term is straigh forward to identify!
                                        int cnt1 = 0;
                                        int cnt2 = 0;
                                        int cnt3 = 0;
                                        int loopex = 0;
                                        int len = 0;
                                        // Exact pass on the left. Both lists are walked together
                                        // from the nearest word outward, and len counts the
                                        // leading pairs that are equal. It stops at the first
                                        // mismatch or at the end of either list.
                                        while (cnt1 < qualitySearch[i].leftTokens.Count && cnt2 < t.leftTokens.Count)
                                        {
                                            if (cnt1 < qualitySearch[i].leftTokens.Count)
                                            {
                                                if (cnt2 < t.leftTokens.Count)
                                                {
                                                    if (t.leftTokens[cnt2] == qualitySearch[i].leftTokens[cnt1])
                                                    {
                                                        len++;
                                                        // The counters advance only while a further pair
                                                        // exists on both lists. When the last word of either
                                                        // list has just matched, the pass stops here, after
                                                        // counting that pair, instead of stepping past the
                                                        // end.
                                                        if (cnt1 + 1 < qualitySearch[i].leftTokens.Count)
                                                        {
                                                            cnt1++;
                                                        }
                                                        else
                                                        {
                                                            break;
                                                        }
                                                        if (cnt2 + 1 < t.leftTokens.Count)
                                                        {
                                                            cnt2++;
                                                        }
                                                        else
                                                        {
                                                            break;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Any mismatch ends the exact pass, so len measures
                                                        // only an unbroken run starting at the nearest word.
                                                        break;
                                                    }
                                                }
                                            }
                                            loopex++;
                                            // loopex caps each pass at 10000 rounds as a backstop,
                                            // on top of the counter checks.
                                            if (loopex > 10000) { break; }
                                        }
                                        cnt1 = 0;
                                        cnt2 = 0;
                                        cnt3 = 0;
                                        loopex = 0;
                                        // Exact pass on the right, adding to the same len.
                                        // Example: entry left [a,b,c] against page left [a,b,x]
                                        // adds 2, and entry right [d,e] against page right [d,e,f]
                                        // adds 2, so len is 4.
                                        while (cnt1 < t.rightTokens.Count && cnt2 < qualitySearch[i].rightTokens.Count)
                                        {
                                            if (cnt1 < t.rightTokens.Count)
                                            {
                                                if (cnt2 < qualitySearch[i].rightTokens.Count)
                                                {
                                                    if (t.rightTokens[cnt1] == qualitySearch[i].rightTokens[cnt2])
                                                    {
                                                        len++;
                                                        if (cnt1 + 1 < t.rightTokens.Count)
                                                        {
                                                            cnt1++;
                                                        }
                                                        else
                                                        {
                                                            break;
                                                        }
                                                        if (cnt2 + 1 < qualitySearch[i].rightTokens.Count)
                                                        {
                                                            cnt2++;
                                                        }
                                                        else
                                                        {
                                                            break;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                            loopex++;
                                            if (loopex > 10000) { break; }
                                        }
                                        cnt1 = 0;
                                        cnt2 = 0;
                                        cnt3 = 0;
                                        loopex = 0;
                                        // exhaustiveSearch is set when len is over 3 and reaches
                                        // the sum of the shorter list on each side, meaning both
                                        // exact runs covered the whole shorter list. In the
                                        // example above min(2,3) + min(3,3) = 5, so len 4 does not
                                        // qualify. With page left [a,b,c] instead, len becomes 5
                                        // and it does. When set, both loose passes are skipped and
                                        // the first acceptance rule takes the location.
                                        bool exhaustiveSearch = false;
                                        if (len > 3)
                                        {
                                            if (len >= Math.Min(t.rightTokens.Count, qualitySearch[i].rightTokens.Count) + Math.Min(t.leftTokens.Count, qualitySearch[i].leftTokens.Count))
                                            {
                                                exhaustiveSearch = true;
                                            }
                                        }
                                        // Loose pass on the left. Equal pairs add to fCount and
                                        // advance both counters. On a mismatch, cnt3 counts the
                                        // miss and a fixed list of realignments is tried in order.
                                        // The first realigned pair that matches is counted, and
                                        // both counters move past it. At the third miss the pass
                                        // ends, so if no realignment fits, the same miss repeats
                                        // and ends the pass.
                                        while (true)
                                        {
                                            // This test sits inside the loop so that an accepted
                                            // exact match skips the loose left pass entirely. The
                                            // right loose pass tests the same flag in its loop
                                            // condition.
                                            if (exhaustiveSearch)
                                            {
                                                break;
                                            }
                                            if (cnt1 < qualitySearch[i].leftTokens.Count)
                                            {
                                                if (cnt2 < t.leftTokens.Count)
                                                {
                                                    // Example: entry left [a,b,c] against page left
                                                    // [a,x,b,c]. a matches (fCount 1). x against b
                                                    // misses, and the first realignment finds b one page
                                                    // word further on (fCount 2, page counter 3, entry
                                                    // counter 2). Then c matches and the pass ends at
                                                    // the entry's last word with fCount 3.
                                                    if (t.leftTokens[cnt2] == qualitySearch[i].leftTokens[cnt1])
                                                    {
                                                        fCount++;
                                                        if (cnt1 + 1 < qualitySearch[i].leftTokens.Count)
                                                        {
                                                            cnt1++;
                                                        }
                                                        else
                                                        {
                                                            break;
                                                        }
                                                        if (cnt2 + 1 < t.leftTokens.Count)
                                                        {
                                                            cnt2++;
                                                        }
                                                        else
                                                        {
                                                            break;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        cnt3++;
                                                        if (cnt3 > 2) { break; }
                                                        // Realignments are tried in this order, written as
                                                        // (page words skipped, entry words skipped): (1,0),
                                                        // (0,1), (1,1), (2,0), (0,2), (1,2), (2,1), (3,0),
                                                        // (0,3), (3,1), (1,3), (2,2), (2,3), (3,2), (4,2),
                                                        // (2,4). A match at (dt,dq) adds dt+1 to the page
                                                        // counter cnt2 and dq+1 to the entry counter cnt1.
                                                        // The pass breaks instead when either step would
                                                        // reach the end of its list.
                                                        if (cnt2 + 1 < t.leftTokens.Count && t.leftTokens[cnt2 + 1] == qualitySearch[i].leftTokens[cnt1])
                                                        {
                                                            fCount++;
                                                            if (cnt2 + 2 < t.leftTokens.Count)
                                                            {
                                                                cnt2 += 2;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                            if (cnt1 + 1 < qualitySearch[i].leftTokens.Count)
                                                            {
                                                                cnt1++;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        else if (cnt1 + 1 < qualitySearch[i].leftTokens.Count && t.leftTokens[cnt2] == qualitySearch[i].leftTokens[cnt1 + 1])
                                                        {
                                                            fCount++;
                                                            if (cnt2 + 1 < t.leftTokens.Count)
                                                            {
                                                                cnt2++;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                            if (cnt1 + 2 < qualitySearch[i].leftTokens.Count)
                                                            {
                                                                cnt1 += 2;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        else if (cnt1 + 1 < qualitySearch[i].leftTokens.Count && cnt2 + 1 < t.leftTokens.Count && t.leftTokens[cnt2 + 1] == qualitySearch[i].leftTokens[cnt1 + 1])
                                                        {
                                                            fCount++;
                                                            if (cnt2 + 2 < t.leftTokens.Count)
                                                            {
                                                                cnt2 += 2;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                            if (cnt1 + 2 < qualitySearch[i].leftTokens.Count)
                                                            {
                                                                cnt1 += 2;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        else if (cnt2 + 2 < t.leftTokens.Count && t.leftTokens[cnt2 + 2] == qualitySearch[i].leftTokens[cnt1])
                                                        {
                                                            fCount++;
                                                            if (cnt2 + 3 < t.leftTokens.Count)
                                                            {
                                                                cnt2 += 3;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                            if (cnt1 + 1 < qualitySearch[i].leftTokens.Count)
                                                            {
                                                                cnt1++;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        else if (cnt1 + 2 < qualitySearch[i].leftTokens.Count && t.leftTokens[cnt2] == qualitySearch[i].leftTokens[cnt1 + 2])
                                                        {
                                                            fCount++;
                                                            if (cnt2 + 1 < t.leftTokens.Count)
                                                            {
                                                                cnt2++;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                            if (cnt1 + 3 < qualitySearch[i].leftTokens.Count)
                                                            {
                                                                cnt1 += 3;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        else if (cnt1 + 2 < qualitySearch[i].leftTokens.Count && cnt2 + 1 < t.leftTokens.Count && t.leftTokens[cnt2 + 1] == qualitySearch[i].leftTokens[cnt1 + 2])
                                                        {
                                                            fCount++;
                                                            if (cnt2 + 2 < t.leftTokens.Count)
                                                            {
                                                                cnt2 += 2;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                            if (cnt1 + 3 < qualitySearch[i].leftTokens.Count)
                                                            {
                                                                cnt1 += 3;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        else if (cnt1 + 1 < qualitySearch[i].leftTokens.Count && cnt2 + 2 < t.leftTokens.Count && t.leftTokens[cnt2 + 2] == qualitySearch[i].leftTokens[cnt1 + 1])
                                                        {
                                                            fCount++;
                                                            if (cnt2 + 3 < t.leftTokens.Count)
                                                            {
                                                                cnt2 += 3;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                            if (cnt1 + 2 < qualitySearch[i].leftTokens.Count)
                                                            {
                                                                cnt1 += 2;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        else if (cnt2 + 3 < t.leftTokens.Count && t.leftTokens[cnt2 + 3] == qualitySearch[i].leftTokens[cnt1])
                                                        {
                                                            fCount++;
                                                            if (cnt2 + 4 < t.leftTokens.Count)
                                                            {
                                                                cnt2 += 4;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                            if (cnt1 + 1 < qualitySearch[i].leftTokens.Count)
                                                            {
                                                                cnt1++;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        else if (cnt1 + 3 < qualitySearch[i].leftTokens.Count && t.leftTokens[cnt2] == qualitySearch[i].leftTokens[cnt1 + 3])
                                                        {
                                                            fCount++;
                                                            if (cnt2 + 1 < t.leftTokens.Count)
                                                            {
                                                                cnt2++;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                            if (cnt1 + 4 < qualitySearch[i].leftTokens.Count)
                                                            {
                                                                cnt1 += 4;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        else if (cnt1 + 1 < qualitySearch[i].leftTokens.Count && cnt2 + 3 < t.leftTokens.Count && t.leftTokens[cnt2 + 3] == qualitySearch[i].leftTokens[cnt1 + 1])
                                                        {
                                                            fCount++;
                                                            if (cnt2 + 4 < t.leftTokens.Count)
                                                            {
                                                                cnt2 += 4;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                            if (cnt1 + 2 < qualitySearch[i].leftTokens.Count)
                                                            {
                                                                cnt1 += 2;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        else if (cnt1 + 3 < qualitySearch[i].leftTokens.Count && cnt2 + 1 < t.leftTokens.Count && t.leftTokens[cnt2 + 1] == qualitySearch[i].leftTokens[cnt1 + 3])
                                                        {
                                                            fCount++;
                                                            if (cnt2 + 2 < t.leftTokens.Count)
                                                            {
                                                                cnt2 += 2;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                            if (cnt1 + 4 < qualitySearch[i].leftTokens.Count)
                                                            {
                                                                cnt1 += 4;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        else if (cnt2 + 2 < t.leftTokens.Count && cnt1 + 2 < qualitySearch[i].leftTokens.Count && t.leftTokens[cnt2 + 2] == qualitySearch[i].leftTokens[cnt1 + 2])
                                                        {
                                                            fCount++;
                                                            if (cnt2 + 3 < t.leftTokens.Count)
                                                            {
                                                                cnt2 += 3;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                            if (cnt1 + 3 < qualitySearch[i].leftTokens.Count)
                                                            {
                                                                cnt1 += 3;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        else if (cnt1 + 3 < qualitySearch[i].leftTokens.Count && cnt2 + 2 < t.leftTokens.Count && t.leftTokens[cnt2 + 2] == qualitySearch[i].leftTokens[cnt1 + 3])
                                                        {
                                                            fCount++;
                                                            if (cnt2 + 3 < t.leftTokens.Count)
                                                            {
                                                                cnt2 += 3;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                            if (cnt1 + 4 < qualitySearch[i].leftTokens.Count)
                                                            {
                                                                cnt1 += 4;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        else if (cnt1 + 2 < qualitySearch[i].leftTokens.Count && cnt2 + 3 < t.leftTokens.Count && t.leftTokens[cnt2 + 3] == qualitySearch[i].leftTokens[cnt1 + 2])
                                                        {
                                                            fCount++;
                                                            if (cnt2 + 4 < t.leftTokens.Count)
                                                            {
                                                                cnt2 += 4;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                            if (cnt1 + 3 < qualitySearch[i].leftTokens.Count)
                                                            {
                                                                cnt1 += 3;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        else if (cnt2 + 4 < t.leftTokens.Count && cnt1 + 2 < qualitySearch[i].leftTokens.Count && t.leftTokens[cnt2 + 4] == qualitySearch[i].leftTokens[cnt1 + 2])
                                                        {
                                                            fCount++;
                                                            if (cnt2 + 5 < t.leftTokens.Count)
                                                            {
                                                                cnt2 += 5;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                            if (cnt1 + 3 < qualitySearch[i].leftTokens.Count)
                                                            {
                                                                cnt1 += 3;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        else if (cnt1 + 4 < qualitySearch[i].leftTokens.Count && cnt2 + 2 < t.leftTokens.Count && t.leftTokens[cnt2 + 2] == qualitySearch[i].leftTokens[cnt1 + 4])
                                                        {
                                                            fCount++;
                                                            if (cnt2 + 3 < t.leftTokens.Count)
                                                            {
                                                                cnt2 += 3;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                            if (cnt1 + 5 < qualitySearch[i].leftTokens.Count)
                                                            {
                                                                cnt1 += 5;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            loopex++;
                                            if (loopex > 10000) { break; }
                                            // Ends the pass once either counter has left its list,
                                            // which also catches a multi-step jump that overshot.
                                            if (cnt1 >= qualitySearch[i].leftTokens.Count || cnt2 >= t.leftTokens.Count)
                                            {
                                                break;
                                            }
                                        }
                                        // Loose pass on the right. cnt2 indexes the page's
                                        // rightTokens and cnt1 the entry's, and realignments use
                                        // the same order as the left pass. cnt3 is reset just
                                        // before this pass, so after it cnt3 counts only misses on
                                        // the right side.
                                        cnt1 = 0;
                                        cnt2 = 0;
                                        cnt3 = 0;
                                        loopex = 0;
                                        while (!exhaustiveSearch && cnt1 < t.rightTokens.Count && cnt2 < qualitySearch[i].rightTokens.Count)
                                        {
                                            // Together with the loop condition, this keeps both
                                            // counters below the length of the shorter of the two
                                            // right lists.
                                            if (cnt1 >= qualitySearch[i].rightTokens.Count || cnt2 >= t.rightTokens.Count)
                                            {
                                                break;
                                            }
                                            if (t.rightTokens[cnt2] == qualitySearch[i].rightTokens[cnt1])
                                            {
                                                fCount++;
                                                if (cnt1 + 1 < qualitySearch[i].rightTokens.Count)
                                                {
                                                    cnt1++;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                                if (cnt2 + 1 < t.rightTokens.Count)
                                                {
                                                    cnt2++;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                cnt3++;
                                                if (cnt3 > 2) { break; }
                                                // Example: entry right [d,e] against page right
                                                // [d,z,e]. d matches (fCount 1). z misses e (cnt3
                                                // 1), and the (1,0) realignment finds e (fCount 2),
                                                // after which the pass ends at the page list's end.
                                                // That single miss leaves cnt3 at 1, which rules out
                                                // the first acceptance rule below.
                                                if (cnt2 + 1 < t.rightTokens.Count && t.rightTokens[cnt2 + 1] == qualitySearch[i].rightTokens[cnt1])
                                                {
                                                    fCount++;
                                                    if (cnt2 + 2 < t.rightTokens.Count)
                                                    {
                                                        cnt2 += 2;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                    if (cnt1 + 1 < qualitySearch[i].rightTokens.Count)
                                                    {
                                                        cnt1++;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                                else if (cnt1 + 1 < qualitySearch[i].rightTokens.Count && t.rightTokens[cnt2] == qualitySearch[i].rightTokens[cnt1 + 1])
                                                {
                                                    fCount++;
                                                    if (cnt2 + 1 < t.rightTokens.Count)
                                                    {
                                                        cnt2++;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                    if (cnt1 + 2 < qualitySearch[i].rightTokens.Count)
                                                    {
                                                        cnt1 += 2;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                                else if (cnt1 + 1 < qualitySearch[i].rightTokens.Count && cnt2 + 1 < t.rightTokens.Count && t.rightTokens[cnt2 + 1] == qualitySearch[i].rightTokens[cnt1 + 1])
                                                {
                                                    fCount++;
                                                    if (cnt2 + 2 < t.rightTokens.Count)
                                                    {
                                                        cnt2 += 2;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                    if (cnt1 + 2 < qualitySearch[i].rightTokens.Count)
                                                    {
                                                        cnt1 += 2;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                                else if (cnt2 + 2 < t.rightTokens.Count && t.rightTokens[cnt2 + 2] == qualitySearch[i].rightTokens[cnt1])
                                                {
                                                    fCount++;
                                                    if (cnt2 + 3 < t.rightTokens.Count)
                                                    {
                                                        cnt2 += 3;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                    if (cnt1 + 1 < qualitySearch[i].rightTokens.Count)
                                                    {
                                                        cnt1++;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                                else if (cnt1 + 2 < qualitySearch[i].rightTokens.Count && t.rightTokens[cnt2] == qualitySearch[i].rightTokens[cnt1 + 2])
                                                {
                                                    fCount++;
                                                    if (cnt2 + 1 < t.rightTokens.Count)
                                                    {
                                                        cnt2++;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                    if (cnt1 + 3 < qualitySearch[i].rightTokens.Count)
                                                    {
                                                        cnt1 += 3;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                                else if (cnt1 + 2 < qualitySearch[i].rightTokens.Count && cnt2 + 1 < t.rightTokens.Count && t.rightTokens[cnt2 + 1] == qualitySearch[i].rightTokens[cnt1 + 2])
                                                {
                                                    fCount++;
                                                    if (cnt2 + 2 < t.rightTokens.Count)
                                                    {
                                                        cnt2 += 2;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                    if (cnt1 + 3 < qualitySearch[i].rightTokens.Count)
                                                    {
                                                        cnt1 += 3;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                                else if (cnt1 + 1 < qualitySearch[i].rightTokens.Count && cnt2 + 2 < t.rightTokens.Count && t.rightTokens[cnt2 + 2] == qualitySearch[i].rightTokens[cnt1 + 1])
                                                {
                                                    fCount++;
                                                    if (cnt2 + 3 < t.rightTokens.Count)
                                                    {
                                                        cnt2 += 3;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                    if (cnt1 + 2 < qualitySearch[i].rightTokens.Count)
                                                    {
                                                        cnt1 += 2;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                                else if (cnt2 + 3 < t.rightTokens.Count && t.rightTokens[cnt2 + 3] == qualitySearch[i].rightTokens[cnt1])
                                                {
                                                    fCount++;
                                                    if (cnt2 + 4 < t.rightTokens.Count)
                                                    {
                                                        cnt2 += 4;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                    if (cnt1 + 1 < qualitySearch[i].rightTokens.Count)
                                                    {
                                                        cnt1++;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                                else if (cnt1 + 3 < qualitySearch[i].rightTokens.Count && t.rightTokens[cnt2] == qualitySearch[i].rightTokens[cnt1 + 3])
                                                {
                                                    fCount++;
                                                    if (cnt2 + 1 < t.rightTokens.Count)
                                                    {
                                                        cnt2++;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                    if (cnt1 + 4 < qualitySearch[i].rightTokens.Count)
                                                    {
                                                        cnt1 += 4;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                                else if (cnt1 + 1 < qualitySearch[i].rightTokens.Count && cnt2 + 3 < t.rightTokens.Count && t.rightTokens[cnt2 + 3] == qualitySearch[i].rightTokens[cnt1 + 1])
                                                {
                                                    fCount++;
                                                    if (cnt2 + 4 < t.rightTokens.Count)
                                                    {
                                                        cnt2 += 4;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                    if (cnt1 + 2 < qualitySearch[i].rightTokens.Count)
                                                    {
                                                        cnt1 += 2;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                                else if (cnt1 + 3 < qualitySearch[i].rightTokens.Count && cnt2 + 1 < t.rightTokens.Count && t.rightTokens[cnt2 + 1] == qualitySearch[i].rightTokens[cnt1 + 3])
                                                {
                                                    fCount++;
                                                    if (cnt2 + 2 < t.rightTokens.Count)
                                                    {
                                                        cnt2 += 2;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                    if (cnt1 + 4 < qualitySearch[i].rightTokens.Count)
                                                    {
                                                        cnt1 += 4;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                                else if (cnt2 + 2 < t.rightTokens.Count && cnt1 + 2 < qualitySearch[i].rightTokens.Count && t.rightTokens[cnt2 + 2] == qualitySearch[i].rightTokens[cnt1 + 2])
                                                {
                                                    fCount++;
                                                    if (cnt2 + 3 < t.rightTokens.Count)
                                                    {
                                                        cnt2 += 3;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                    if (cnt1 + 3 < qualitySearch[i].rightTokens.Count)
                                                    {
                                                        cnt1 += 3;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                                else if (cnt1 + 3 < qualitySearch[i].rightTokens.Count && cnt2 + 2 < t.rightTokens.Count && t.rightTokens[cnt2 + 2] == qualitySearch[i].rightTokens[cnt1 + 3])
                                                {
                                                    fCount++;
                                                    if (cnt2 + 3 < t.rightTokens.Count)
                                                    {
                                                        cnt2 += 3;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                    if (cnt1 + 4 < qualitySearch[i].rightTokens.Count)
                                                    {
                                                        cnt1 += 4;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                                else if (cnt1 + 2 < qualitySearch[i].rightTokens.Count && cnt2 + 3 < t.rightTokens.Count && t.rightTokens[cnt2 + 3] == qualitySearch[i].rightTokens[cnt1 + 2])
                                                {
                                                    fCount++;
                                                    if (cnt2 + 4 < t.rightTokens.Count)
                                                    {
                                                        cnt2 += 4;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                    if (cnt1 + 3 < qualitySearch[i].rightTokens.Count)
                                                    {
                                                        cnt1 += 3;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                                else if (cnt2 + 4 < t.rightTokens.Count && cnt1 + 2 < qualitySearch[i].rightTokens.Count && t.rightTokens[cnt2 + 4] == qualitySearch[i].rightTokens[cnt1 + 2])
                                                {
                                                    fCount++;
                                                    if (cnt2 + 5 < t.rightTokens.Count)
                                                    {
                                                        cnt2 += 5;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                    if (cnt1 + 3 < qualitySearch[i].rightTokens.Count)
                                                    {
                                                        cnt1 += 3;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                                else if (cnt1 + 4 < qualitySearch[i].rightTokens.Count && cnt2 + 2 < t.rightTokens.Count && t.rightTokens[cnt2 + 2] == qualitySearch[i].rightTokens[cnt1 + 4])
                                                {
                                                    fCount++;
                                                    if (cnt2 + 3 < t.rightTokens.Count)
                                                    {
                                                        cnt2 += 3;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                    if (cnt1 + 5 < qualitySearch[i].rightTokens.Count)
                                                    {
                                                        cnt1 += 5;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                            loopex++;
                                            if (loopex > 10000) { break; }
                                        }
                                        // First acceptance rule. The location is taken when the
                                        // exact runs covered everything (exhaustiveSearch), or
                                        // when the right loose pass had no misses and len exceeds
                                        // 60% of the entry's context word count. It is taken
                                        // without comparing to earlier results, so a later page
                                        // word meeting this rule replaces an earlier one. Example:
                                        // 3 left and 3 right words give a bar of 3.6, so len 4
                                        // passes.
                                        bool matched = false;
                                        if (exhaustiveSearch || cnt3 == 0)
                                        {
                                            if (exhaustiveSearch || len > (qualitySearch[i].rightTokens.Count + qualitySearch[i].leftTokens.Count) * 0.6)
                                            {
                                                // The page word's block, line and word indexes are
                                                // stored on the entry, with len as
                                                // PerfectMatchCount. The second and third rules
                                                // compare against that value for later page words.
                                                qualitySearch[i].BlockNum = x;
                                                qualitySearch[i].LineNum = a;
                                                qualitySearch[i].TokenNum = aa;
                                                qualitySearch[i].PerfectMatchCount = len;
                                                matched = true;
                                            }
                                        }
                                        // Second rule: len above 40% of the context word count and
                                        // above the best len stored so far for this entry. With 6
                                        // context words the bar is 2.4, so len 3 replaces a stored
                                        // PerfectMatchCount of 2 but not one of 3.
                                        if (!matched)
                                        {
                                            if (len > (qualitySearch[i].rightTokens.Count + qualitySearch[i].leftTokens.Count) * 0.4)
                                            {
                                                if (len > qualitySearch[i].PerfectMatchCount)
                                                {
                                                    qualitySearch[i].BlockNum = x;
                                                    qualitySearch[i].LineNum = a;
                                                    qualitySearch[i].TokenNum = aa;
                                                    qualitySearch[i].PerfectMatchCount = len;
                                                    matched = true;
                                                }
                                            }
                                        }
                                        // Third rule, based on loose agreement only. It applies
                                        // while the entry's PerfectMatchCount is below 3, and
                                        // replaces the stored location when fCount beats FreqCount
                                        // and FreqCount is under half of fCount. With FreqCount 2,
                                        // an fCount of 5 replaces it (2 < 2.5). With FreqCount 3,
                                        // an fCount of 5 does not (3 is not under 2.5). This rule
                                        // updates FreqCount and leaves PerfectMatchCount
                                        // unchanged.
                                        if (!matched)
                                        {
                                            if (fCount > qualitySearch[i].FreqCount && qualitySearch[i].PerfectMatchCount < 3 && qualitySearch[i].FreqCount < fCount * 0.5)
                                            {
                                                qualitySearch[i].FreqCount = fCount;
                                                qualitySearch[i].BlockNum = x;
                                                qualitySearch[i].LineNum = a;
                                                qualitySearch[i].TokenNum = aa;
                                            }
                                        }
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                }
            }
            // Every entry is passed on, including any for which no page word met a rule. Such
            // entries keep whatever BlockNum, LineNum and TokenNum they held when they were
            // created.
            dtrrererhdctret(qualitySearch);
            // Clearing the pending hit ends the retry cycle, so ShowPendingSearchHighlight will
            // not draw it again when a later page finishes loading.
            SearchTextBox.myHighlight = null;
        }
    }
}
