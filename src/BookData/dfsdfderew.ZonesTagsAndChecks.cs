using System;
using System.Collections.Generic;
using System.Windows.Documents;
using DebenuPDFLibraryDLL1114;
using System.Xml.Serialization;
using System.Linq;
using System.Windows;
using System.IO;

namespace SyleVia.BookData
{
    /// <summary>
    /// Root class for the book
    /// </summary>
    public partial class dfsdfderew : IDisposable
    {
        #region - Intialization routines -
        /// <summary>
        /// Builds one entry per selected zone, in zone order. Each entry holds the zone's text
        /// blocks grouped into lines, left to right, plus one bounding rectangle per line.
        /// </summary>
        private void sdfjjkfhgmnjdfg8832832y8723jsfjhdsj322()
        {

            //check if the pagesizes are equal
            if (dfgdffdlgfdpp32mrbvcomo4er == false)
            {
                //if not then load the values
                fgddgmopo45io300dfgbvcvji9045i34();
            }
            // Cleared first so a rerun replaces the zone entries instead of appending a second
            // set.
            safnjhdsjfhui3287948u28dushfuh2dsf.Clear();

            //copy the text blocks of the page
            List<PDFTextBlock> pageBlocks = new List<PDFTextBlock>();
            // Working copy of the page blocks. Blocks are removed from it once placed, so each
            // block joins only the first line band that claims it within a zone.
            pageBlocks.AddRange(sadfjhsdkjf32jr8923udskfj893289isjnf32);

            // The work below runs once per zone; pageBlocks is not refilled between zones.
            for (int i = 0; i < sadfsjfjk32898432jdfjj328hdsfuh82.Count; i++)
            {
                //create a list of the top and bottom y frames
                List<double> ytops = new List<double>();
                List<double> ybottoms = new List<double>();
                // First pass: collect the vertical bands (top, bottom) of every block touching
                // this zone. Second pass: assign blocks to those bands.
                for (int j = 0; j < sadfjhsdkjf32jr8923udskfj893289isjnf32.Count; j++)
                {

                    //check if the textblock lies within the rectangle, if so then add to the collection
                    double rectleft = Math.Abs(Math.Min(sadfjhsdkjf32jr8923udskfj893289isjnf32[j].p1.X, sadfjhsdkjf32jr8923udskfj893289isjnf32[j].p4.X));
                    double recttop = Math.Abs(Math.Min(sadfjhsdkjf32jr8923udskfj893289isjnf32[j].p3.Y, sadfjhsdkjf32jr8923udskfj893289isjnf32[j].p4.Y));
                    double rectright = Math.Abs(Math.Max(sadfjhsdkjf32jr8923udskfj893289isjnf32[j].p2.X, sadfjhsdkjf32jr8923udskfj893289isjnf32[j].p3.X));
                    double rectbottom = Math.Abs(Math.Max(sadfjhsdkjf32jr8923udskfj893289isjnf32[j].p1.Y, sadfjhsdkjf32jr8923udskfj893289isjnf32[j].p2.Y));

                    Rect r = new Rect();
                    r.X = rectleft;
                    r.Y = recttop;
                    r.Width = Math.Abs(rectright - rectleft);
                    r.Height = Math.Abs(rectbottom - recttop);
                    // Rect.IntersectsWith also counts rectangles that only touch at an edge, so a
                    // block sitting on the zone border is included.
                    if (sadfsjfjk32898432jdfjj328hdsfuh82[i].IntersectsWith(r) == true)
                    {
                        //add in the corect order
                        if (ytops.Count == 0)
                        {
                            // The first band is seeded from p4.Y and p1.Y directly. Later bands
                            // use the min/max of two corners.
                            ytops.Add(sadfjhsdkjf32jr8923udskfj893289isjnf32[j].p4.Y);
                            ybottoms.Add(sadfjhsdkjf32jr8923udskfj893289isjnf32[j].p1.Y);
                        }
                        else
                        {
                            bool found = false;

                            // Top is the smaller Y of p3/p4 and bottom the larger Y of p1/p2, so Y
                            // grows downward here.
                            double ntop = Math.Min(sadfjhsdkjf32jr8923udskfj893289isjnf32[j].p3.Y, sadfjhsdkjf32jr8923udskfj893289isjnf32[j].p4.Y);
                            double nbottom = Math.Max(sadfjhsdkjf32jr8923udskfj893289isjnf32[j].p1.Y, sadfjhsdkjf32jr8923udskfj893289isjnf32[j].p2.Y);
                            for (int k = 0; k < ytops.Count; k++)
                            {
                                // Tops within 2 units belong to the same line. For example, a band
                                // with top 100 and bottom 112 absorbs a block with top 101.5 and
                                // bottom 114, becoming top 100, bottom 114. A block with top 102.5
                                // starts a new band.
                                if (Math.Abs(ytops[k] - ntop) <= 2)
                                {
                                    // The band only ever widens, so later blocks are compared
                                    // against the smallest top seen so far.
                                    ytops[k] = Math.Min(ytops[k], ntop);
                                    ybottoms[k] = Math.Max(ybottoms[k], nbottom);
                                    found = true;
                                    // Stops at the first matching band. A block near two bands
                                    // merges into whichever was created first.
                                    break;
                                }
                            }
                            // No band within tolerance, so this block opens a new band.
                            if (found == false)
                            {
                                ytops.Add(ntop);
                                ybottoms.Add(nbottom);
                            }
                        }
                    }
                }
                    
                   

                //in the next subprocedure, we will map the textblocks according to their ytops and ybottoms
                ytops.Sort();
                // Tops and bottoms are sorted separately and then paired by index. The j-th band
                // is the j-th smallest top with the j-th smallest bottom.
                ybottoms.Sort();

                //using these we will then map the rectangular frames
                List<List<PDFTextBlock>> pageLines = new List<List<PDFTextBlock>>();
                // One candidate line per band, from top to bottom.
                for (int j = 0; j < ytops.Count; j++)
                {
                    List<PDFTextBlock> lineBlocksNew = new List<PDFTextBlock>();
                    List<PDFTextBlock> lineBlocksFound = new List<PDFTextBlock>();
                    for (int k = 0; k < pageBlocks.Count; k++)
                    {
                        double rectleft = Math.Abs(Math.Min(pageBlocks[k].p1.X, pageBlocks[k].p4.X));
                        double recttop = Math.Abs(Math.Min(pageBlocks[k].p3.Y, pageBlocks[k].p4.Y));
                        double rectright = Math.Abs(Math.Max(pageBlocks[k].p2.X, pageBlocks[k].p3.X));
                        double rectbottom = Math.Abs(Math.Max(pageBlocks[k].p1.Y, pageBlocks[k].p2.Y));
                        
                        Rect r = new Rect();
                        r.X = rectleft;
                        r.Y = recttop;
                        r.Width = Math.Abs(rectright - rectleft);
                        r.Height = Math.Abs(rectbottom - recttop);

                        //add to list if its within the hit areas
                        if (sadfsjfjk32898432jdfjj328hdsfuh82[i].IntersectsWith(r) == true)
                        {
                            //add according to line
                            if ((pageBlocks[k].p4.Y <= ybottoms[j]) && (pageBlocks[k].p4.Y >= ytops[j]) ||
                                (pageBlocks[k].p1.Y <= ybottoms[j]) && (pageBlocks[k].p1.Y >= ytops[j]))
                            {
                                double x = Math.Min(pageBlocks[k].p1.X, pageBlocks[k].p4.X);
                                bool found = false;
                                for (int l = 0; l < lineBlocksNew.Count; l++)
                                {
                                    // Inserted before the first block whose left edge is further
                                    // right, keeping the line sorted by left edge. Equal left
                                    // edges keep arrival order.
                                    if (Math.Min(lineBlocksNew[l].p1.X, lineBlocksNew[l].p4.X) > x)
                                    {
                                        lineBlocksNew.Insert(l, pageBlocks[k]);
                                        found = true; break;
                                    }
                                }
                                if (found == false)
                                {
                                    lineBlocksNew.Add(pageBlocks[k]);
                                }

                                // Collected separately and removed after the scan, so pageBlocks
                                // is not modified while it is being indexed.
                                lineBlocksFound.Add(pageBlocks[k]);//remove it
                            }
                        }
                    }
                    // Bands that captured no remaining blocks produce no line.
                    if (lineBlocksNew.Count > 0)
                    {
                        if (pageLines.Contains(lineBlocksNew) == false)
                        {
                            pageLines.Add(lineBlocksNew);
                        }
                    }
                    for (int l = 0; l < lineBlocksFound.Count; l++)
                    {
                        // Placed blocks are dropped so later bands, and later zones, cannot claim
                        // them again.
                        pageBlocks.Remove(lineBlocksFound[l]);
                    }
                }

                //add the pagelines collection into the buffer, skipping duplicated rectangles
                sdfsdjdsjk88328yuhdfuy327y37uhdfuh72 = new List<Rect>();
                sdfhsjjdfsh8328483u2jdfjkcxnm22s = new List<List<PDFTextBlock>>();
                for (int j = 0; j < pageLines.Count; j++)
                {
                    if (pageLines[j].Count > 0)
                    {
                        // Starts from the first block's box, then unions every block in the line
                        // into it.
                        double rectleft = Math.Min(pageLines[j][0].p1.X, pageLines[j][0].p4.X);
                        double recttop = Math.Min(pageLines[j][0].p4.Y, pageLines[j][0].p3.Y);
                        double rectright = Math.Max(pageLines[j][0].p2.X, pageLines[j][0].p3.X);
                        double rectbottom = Math.Max(pageLines[j][0].p3.Y, pageLines[j][0].p1.Y);
                        Rect rectCurrSel = new Rect(new Point(rectleft, recttop), new Point(rectright, rectbottom));

                        for (int k = 0; k < pageLines[j].Count; k++)
                        {
                            rectleft = Math.Min(pageLines[j][k].p1.X, pageLines[j][k].p4.X);
                            recttop = Math.Min(pageLines[j][k].p4.Y, pageLines[j][k].p3.Y);
                            rectright = Math.Max(pageLines[j][k].p2.X, pageLines[j][k].p3.X);
                            rectbottom = Math.Max(pageLines[j][k].p3.Y, pageLines[j][k].p1.Y);
                            // Rect.Union grows the box to cover both rectangles, giving the line's
                            // full extent.
                            rectCurrSel = Rect.Union(rectCurrSel, new Rect(new Point(rectleft, recttop), new Point(rectright, rectbottom)));
                        }

                        //now add to the collection
                        if (sdfsdjdsjk88328yuhdfuy327y37uhdfuh72.Contains(rectCurrSel) == false)
                        {
                            sdfsdjdsjk88328yuhdfuy327y37uhdfuh72.Add(rectCurrSel);
                            sdfhsjjdfsh8328483u2jdfjkcxnm22s.Add(pageLines[j]);
                        }
                    }
                }

                //create the current structure
                asdfji3j2ijijsdfiji234 ntbins = new asdfji3j2ijijsdfiji234();
                // New lists are built, so ntbins does not share list objects with the buffers
                // reused for the next zone.
                ntbins.sdfasdf34234dfe3434df34 = new List<List<PDFTextBlock>>();
                ntbins.sdfasdf34234dfe3434df34.AddRange(sdfhsjjdfsh8328483u2jdfjkcxnm22s);
                // Stores a copy of the zone's bounds taken from its corner points.
                ntbins.sdf32423dfsd32423sdfd = new Rect(new Point(sadfsjfjk32898432jdfjj328hdsfuh82[i].X, sadfsjfjk32898432jdfjj328hdsfuh82[i].Y),
                     new Point(sadfsjfjk32898432jdfjj328hdsfuh82[i].Right, sadfsjfjk32898432jdfjj328hdsfuh82[i].Bottom));
                ntbins.asdf32423432dsf32423df = new List<Rect>();
                ntbins.asdf32423432dsf32423df.AddRange(sdfsdjdsjk88328yuhdfuy327y37uhdfuh72);

                //add to the new collection
                safnjhdsjfhui3287948u28dushfuh2dsf.Add(ntbins);
            }
        }

        //this copies the settings of another book into this one
        private void sdfsdjhjk342r238dsfj2838dsfjijj3j242(dfsdfderew bk)
        {
            //copy the required parameters //
            CoverPageFilePath = bk.CoverPageFilePath;
            dfg43dfg4534dfg = bk.dfg43dfg4534dfg;
            dfg435dfg345dfg43 = bk.dfg435dfg345dfg43;
            dfg4543ghgfhfgf = bk.dfg4543ghgfhfgf;
            dfgdffdlgfdpp32mrbvcomo4er = bk.dfgdffdlgfdpp32mrbvcomo4er;
            fgh5776gf33 = bk.fgh5776gf33;
            vbcvrtre = bk.vbcvrtre;
            gfhgf5645654fghgf = bk.gfhgf5645654fghgf;
            dgf43543fdgfdf = bk.dgf43543fdgfdf;
            fdg43gjhgf5 = bk.fdg43gjhgf5;
            sadfnjsdi3i4idsfjkjn342923947jkdfdsdsfsd = bk.sadfnjsdi3i4idsfjkjn342923947jkdfdsdsfsd;
            sdfuh8u38294832jdsfijf8932949jdfijij328udf2 = bk.sdfuh8u38294832jdsfijf8932949jdfijij328udf2;
            dfg435fgddfg45754dfg343 = bk.dfg435fgddfg45754dfg343;
            ghfgh45643gfdg = bk.ghfgh45643gfdg;
            fdg43534dfg34 = bk.fdg43534dfg34;
            gfhfghfghg = bk.gfhfghfghg;
            //copy the passwords if we are supposed to//
            if (ghfgh45643gfdg == true)
            {
                //copy the passwords//
                fdg43534dfg34 = bk.fdg43534dfg34;
                //check if it is any good//
                if (!string.IsNullOrEmpty(fdg43534dfg34) && !string.IsNullOrWhiteSpace(fdg43534dfg34))
                {
                    dfg345dfgdf = fdg43534dfg34;
                }
            }
            else if (bk.fdg43gjhgf5 == true)
            {
                //otherwise the passwords set is deleted//
                fdg43534dfg34 = null;
                dfg345dfgdf = "";
                sdfuh8u38294832jdsfijf8932949jdfijij328udf2 = false;
                sadfnjsdi3i4idsfjkjn342923947jkdfdsdsfsd = false;
            }

            //if the book could not be opened then reset the flag//
            if (sdfuh8u38294832jdsfijf8932949jdfijij328udf2 == false)
            {
                dfg435fgddfg45754dfg343 = false;
            }
            fgh43486bgrd4 = bk.fgh43486bgrd4;
            rdg6453gfh345 = bk.rdg6453gfh345;
            fdgdf45345 = bk.fdgdf45345;
            fdgdf4534 = bk.fdgdf4534;
            fdgdfg34 = bk.fdgdfg34;
            dfsdf432fdkgfnmskjsndfu893u849u2398928 = bk.dfsdf432fdkgfnmskjsndfu893u849u2398928;
            fdg4357i7nbvn23865 = bk.fdg4357i7nbvn23865;
            //if it is the zoom percentage is zero//
            if (fdg4357i7nbvn23865 == 0)
            {
                //then adjust it accordingly//
                fdg4357i7nbvn23865 = 100;
            }
            dfgdf546bvca6554ghf = bk.dfgdf546bvca6554ghf;
            fgdhdfg43bvsaiunve43 = bk.fgdhdfg43bvsaiunve43;
            gfddf4578hnbv454ghfgd = bk.gfddf4578hnbv454ghfgd;
            dfgt457645dfgd43 = bk.dfgt457645dfgd43;

            #region - Copy unsaved collections -
            //copy the unsave collections//
            //copy the lists from one place to another//
            if (bk.dgdf4534fdg768456fdg43.Count > 0)
            {
                //copy the bits//
                dgdf4534fdg768456fdg43 = new List<string>(bk.dgdf4534fdg768456fdg43);
            }
            //check for the count colection//
            if (bk.dfgs43534hfg.Count > 0)
            {
                // A new list is created, so later edits here do not change the source book's list.
                dfgs43534hfg = new List<int>(bk.dfgs43534hfg.Count);
                //copy the list//
                dfgs43534hfg.AddRange(bk.dfgs43534hfg);
            }
            //copy the next list//
            if (bk.dfgdgd43534fdgdf.Count > 0)
            {
                //reset the bits//
                dfgdgd43534fdgdf = new List<string>(bk.dfgdgd43534fdgdf.Count);
                //add the bits//
                dfgdgd43534fdgdf.AddRange(bk.dfgdgd43534fdgdf);
            }
            //check for the visited pages count//
            if (bk.fghd345dfg345334.Count > 0)
            {
                //reset the root//
                fghd345dfg345334 = new List<int>(bk.fghd345dfg345334.Count);
                //add the values//
                fghd345dfg345334.AddRange(bk.fghd345dfg345334);
            }
            //copy the previous closes//
            for (int i = 0; i < bk.dfgsdf354fdsgg45645564.Count; i++)
            {
                //check if this is nto part of the existing collecitons//
                if (dfgsdf354fdsgg45645564.Contains(bk.dfgsdf354fdsgg45645564[i]) == false)
                {
                    //then it is//
                    dfgsdf354fdsgg45645564.Add(bk.dfgsdf354fdsgg45645564[i]);
                }
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// This converts the index of the serialized PDFTagData tostrings
        /// </summary>
        public void ujhiuinijkyugv877gg766ff()
        {
            //for all the tags 
            foreach (dfdsfds332 tp in dfgk34p0sd0034453dgfd.Values)
            {
                //get the text blocks find the indexes
                if(tp != null)
                {
                    if(tp!=null)
                    {
                        //perform the conversion process here
                        tp.dsfsfdsdsf(
                            fgfdgdfgfddf,
                            ghjntytyertre,
                            ghfghfg545,
                            dsf3r3d
                            );
                    }
                }
            }
        }

        /// <summary>
        /// This method alignes the tagstext in all the four directions
        /// </summary>
        public void dsfgjoeorewo939jndsf93sdf32(bool IsReID)
        {
            //check if the page sizes are loaded
            if (dfgdffdlgfdpp32mrbvcomo4er == false)
            {
                //load the pagesizes
                fgddgmopo45io300dfgbvcvji9045i34();
            }
            // Runs before the cache is cleared.
            sdfsji3i2jksdjf89374832y8sdjfjhju328();
            // The clear is done under this lock; the rebuild below is not.
            lock (sdf32423ddfnoo2o3mdsfoo2o34iidfds)
            {
                dfgk34p0sd0034453dgfd.Clear();
            }
            for (int i = 0; i < dfgsdf354fdsgg45645564.Count; i++)
            {
                // Passing false loads each page's tags while re-adding it to the cache.
                dfdsfds332 tapmil = dfsgkdsk03429903428dui8382jdsfn832(dfgsdf354fdsgg45645564[i], false);
                if (tapmil != null)
                {
                    // Pages with no tag entries are left cached but unprocessed.
                    if (tapmil.dfsdf32423dfds.Count > 0)
                    {
                        //perform the conversion process here
                        tapmil.dsfsfdsdsf(
                            fgfdgdfgfddf,
                            ghjntytyertre,
                            ghfghfg545,
                            dsf3r3d
                            );
                        
                        if(IsReID == true)
                        {
                            tapmil.dfgdf();
                        }
                        tapmil.dfg34453rgfd4534();
                    }
                }
            }
        }

        /// <summary>
        /// This method gets the tagsmodel for the book for the given page number
        /// </summary>
        /// <param name="pageNum">the page number for which the tags are asked</param>
        /// <returns></returns>
        public dfdsfds332 dfsgkdsk03429903428dui8382jdsfn832(
            int pageNum,
            bool IsGetCachedPageOnly
            )
        {
            //check if the page sizes are loaded
            if (dfgdffdlgfdpp32mrbvcomo4er == false)
            {
                //load the pagesizes
                fgddgmopo45io300dfgbvcvji9045i34();
            }
            // With no file name there is no book file, so no model is created or cached.
            if (gfhgf5645654fghgf == null)
            {
                return null;
            }
            //if this page is loaded already
            if (dfgk34p0sd0034453dgfd.ContainsKey(pageNum) == true)
            {
                //if this is not loaded
                if (dfgk34p0sd0034453dgfd[pageNum].dsfsdfds34324dfds == false)
                {
                    //load the tags
                    dfgk34p0sd0034453dgfd[pageNum].sdf3242dsfsds();
                }
                //return the global instance
                return dfgk34p0sd0034453dgfd[pageNum];
            }

            //create the new tags model page
            dfdsfds332 tpm = new dfdsfds332(pageNum,
                fgfdgdfgfddf,
                ghjntytyertre,
                ghfghfg545,
                dsf3r3d);
            // Always true after a constructor call; null is returned only on the path above.
            if (tpm != null)
            {
                //set the modified values
                tpm.dfsd32423dfds = kyuhj5efdrkj43234df23;
                tpm.sdf3232dfds = jkhjhk54x45342543fdg3nyhj;
                tpm.dsfs322432dfdss = jkhjg43543s435u6fhrf;
                //set the file details
                tpm.dsfsdf32dfsd = dsf3r3d.ToString();
                tpm.dfer3234dfdsf = fgfdgdfgfddf;
                tpm.dsfsdf34dfdsfds = ghjntytyertre;
                tpm.dfsdf34324dffds = ghfghfg545;
                tpm.sdfsdfdsfd = dsf3r3d;
                // Cached-only requests still add the model, so the check above loads it on a later
                // call.
                if (IsGetCachedPageOnly == false)
                {
                    //load the tags
                    tpm.sdf3242dsfsds();
                }
                //add into the collections
                sdfhhju32h4i2392942893jddsjfjj32u4823u8df(tpm);
                //return the model
                return tpm;
            }
            return null;
        }


        /// <summary>
        /// This is the key method which checks for the PDF and other details, and makase sure that
        /// all of the other details within the API are proper and legal.
        /// </summary>
        public void asdjnjui83289sj3998893248udfhuh32()
        {
            //check if the page sizes are loaded
            if (dfgdffdlgfdpp32mrbvcomo4er == false)
            {
                //load the pagesizes
                fgddgmopo45io300dfgbvcvji9045i34();
            }

            //if the password has been set completely then return immediately and do nothing
            if (sdfuh8u38294832jdsfijf8932949jdfijij328udf2 == true)
            {
                // Already marked as opened, so the library is not created again.
                return;
            }

            //check for nulls or something in between
            if (gfhgf5645654fghgf == null)
            {
                //we have an issue here
                sadfnjsdi3i4idsfjkjn342923947jkdfdsdsfsd = true;
                // With no file name, both flags are set so the check is not retried.
                sdfuh8u38294832jdsfijf8932949jdfijij328udf2 = true;

                //nothing can be done hence return
                return;
            }


            //we need to create the debenu PDF library, to check whether the 
            //file is actually a valid PDF which is really present in the files system
            PDFLibrary pdfLibrary = new PDFLibrary(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfj3ij9w9sd9jk399dmk3);
            //continue only if the library was created
            if (pdfLibrary != null)
            {
                // Calls on the library are made only after unlocking; the Unlocked() check below
                // gates the open.
                pdfLibrary.UnlockKey(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);

                //synch block using locks
                lock (dfgdf45435dfgg43)
                {
                    //the file path for the PDF document in question
                    string filePath = Path.Combine(
                        Path.Combine(
                        Path.Combine(
                        Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, kyuhj5efdrkj43234df23),
                            jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), gfhgf5645654fghgf);

                    //it the file path is not null then
                    //the file path is checked for the existence
                    if (filePath != null)
                    {
                        // A missing file sets the issue flags but does not return; the open
                        // attempt below still runs.
                        if (new FileInfo(filePath).Exists == false)
                        {
                            //set the issue accordingly
                            dgf43543fdgfdf = true;
                            dfg435fgddfg45754dfg343 = false;
                        }
                    }

                    //set the checker parameter to true
                    sadfnjsdi3i4idsfjkjn342923947jkdfdsdsfsd = true;

                    //check if the unlocked conditions are ok
                    if (pdfLibrary.Unlocked() == 1)
                    {
                        //try opening the file
                        int fileId = pdfLibrary.DAOpenFile(filePath, dfg345dfgdf);
                        // A file id of 0 means the open failed.
                        if (fileId == 0)
                        {
                            //check for any of the error code that are available
                            if (pdfLibrary.LastErrorCode() == 404)
                            {
                                //the file needs a password
                                sdfuh8u38294832jdsfijf8932949jdfijij328udf2 = false;
                                dfg435fgddfg45754dfg343 = false;
                                fdg43gjhgf5 = true;
                            }
                        }
                        else
                        {
                            //if the password entropy is registered then
                            if (dfg345dfgdf == "" ||
                                string.IsNullOrWhiteSpace(dfg345dfgdf) ||
                                string.IsNullOrEmpty(dfg345dfgdf))
                            {
                                fdg43gjhgf5 = false;
                            }
                            else
                            {
                                fdg43gjhgf5 = true;
                            }
                            //initialize and get the max pied
                            dfg435dfg345dfg43 = Math.Max(1, pdfLibrary.DAGetPageCount(fileId));

                            //notify that the file has opened successfully
                            sdfuh8u38294832jdsfijf8932949jdfijij328udf2 = true;
                            
                        }
                        //now close the file
                        pdfLibrary.DACloseFile(fileId);
                        fileId = 0;
                        //now patch everything
                        asfdsajiu32488dsfjij3i4j238udsfu32423df();

                    }

                    //release the library as last step
                    if (pdfLibrary != null)
                    {
                        // Released inside the lock, so another check cannot start until this one
                        // finishes with the library.
                        pdfLibrary.ReleaseLibrary();
                        pdfLibrary.LibraryVersion();
                        pdfLibrary = null;
                    }

                    //indiciate that this process is nto being done
                    fdgfds4536437564gfdfg433 = false;
                    
                }
            }
        }

        /// <summary>
        /// This method verifies if the possible pas word provided can be used,
        /// as the permenent password, if so, then this will return/
        /// </summary>
        /// <param name="pswd"></param>
        /// <returns></returns>
        public bool adsfsjhjk3299999fej3jkjijdsfjhsdu(string pswd)
        {
            //check if the page sizes are loaded
            if (dfgdffdlgfdpp32mrbvcomo4er == false)
            {
                //load the pagesizes
                fgddgmopo45io300dfgbvcvji9045i34();
            }

            //we need to create the debenu PDF library, to check whether the 
            //file is actually a valid PDF which is really present in the files system
            PDFLibrary pdfLibrary = new PDFLibrary(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfj3ij9w9sd9jk399dmk3);
            //continue only if the library was created
            if (pdfLibrary != null)
            {
                //if the passorrd is null nto due to much
                if(pswd == null)
                {
                    // A null candidate is rejected before unlocking or any file access.
                    return false;
                }
                pdfLibrary.UnlockKey(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);

                //synch block using locks
                lock (dfgdf45435dfgg43)
                {
                    //the file path for the PDF document in question
                    string filePath = Path.Combine(
                        Path.Combine(
                        Path.Combine(
                        Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, kyuhj5efdrkj43234df23),
                            jkhjhk54x45342543fdg3nyhj), jkhjg43543s435u6fhrf), gfhgf5645654fghgf);

                    //it the file path is not null then
                    //the file path is checked for the existence
                    //if it is not present then quite
                    if (filePath != null)
                    {
                        // A missing file fails fast: flags are reset, the library is released, and
                        // false is returned without trying the password.
                        if (new FileInfo(filePath).Exists == false)
                        {
                            //set the issue accordingly
                            dgf43543fdgfdf = true;
                            dfg435fgddfg45754dfg343 = false;
                            //the file could not be opened
                            sdfuh8u38294832jdsfijf8932949jdfijij328udf2 = false;
                            //release the library as last step
                            if (pdfLibrary != null)
                            {
                                pdfLibrary.ReleaseLibrary();
                                pdfLibrary.LibraryVersion();
                                pdfLibrary = null;
                            }

                            //indiciate that this process is nto being done
                            fdgfds4536437564gfdfg433 = false;
                            // Returns from inside the lock, after the library is released.
                            return false;
                        }
                    }

                    //set the checker parameter to true
                    sadfnjsdi3i4idsfjkjn342923947jkdfdsdsfsd = true;

                    //check if the unlocked conditions are ok
                    if (pdfLibrary.Unlocked() == 1)
                    {
                        //try opening the file
                        int fileId = pdfLibrary.DAOpenFile(filePath, pswd);
                        // A file id of 0 means the candidate did not open the file.
                        if (fileId == 0)
                        {
                            //check for any of the error code that are available
                            if (pdfLibrary.LastErrorCode() == 404)
                            {
                                //the password did not open the file
                                dfg435fgddfg45754dfg343 = false;
                                sdfuh8u38294832jdsfijf8932949jdfijij328udf2 = false;
                                fdg43gjhgf5 = true;
                                pdfLibrary.DACloseFile(fileId);
                                fileId = 0;
                                //release the library as last step
                                if (pdfLibrary != null)
                                {
                                    pdfLibrary.ReleaseLibrary();
                                    pdfLibrary.LibraryVersion();
                                    pdfLibrary = null;
                                }

                                //indiciate that this process is nto being done
                                fdgfds4536437564gfdfg433 = false;
                                //the file id cannot be fetched because the password is not fetched
                                return false;
                            }
                        }
                        else
                        {
                            //set the password here
                            //if the password entropy is registered then
                            if (string.IsNullOrWhiteSpace(pswd) == false &&
                                string.IsNullOrEmpty(pswd) == false)
                            {
                                //set the value
                                dfg345dfgdf = pswd;
                                //set this to be the user password
                                if(ghfgh45643gfdg == true)
                                {
                                    fdg43534dfg34 = pswd;
                                    //not an issue
                                    fdgdf4534 = false;
                                }
                            }
                            //notify that the file has opened successfully
                            sdfuh8u38294832jdsfijf8932949jdfijij328udf2 = true;
                            // Evaluates the stored password, not pswd, so a previously stored one
                            // keeps the flag true.
                            if (dfg345dfgdf == "" ||
                                string.IsNullOrWhiteSpace(dfg345dfgdf) ||
                                string.IsNullOrEmpty(dfg345dfgdf))
                            {
                                fdg43gjhgf5 = false;
                            }
                            else
                            {
                                fdg43gjhgf5 = true;
                            }
                            //close the file
                            pdfLibrary.DACloseFile(fileId);
                            fileId = 0;
                            //release the library as last step
                            if (pdfLibrary != null)
                            {
                                pdfLibrary.ReleaseLibrary();
                                pdfLibrary.LibraryVersion();
                                pdfLibrary = null;
                            }
                            //indiciate that this process is nto being done
                            fdgfds4536437564gfdfg433 = false;
                            // The only path that returns true: the file opened with this
                            // candidate.
                            return true;
                        }
                        //now patch everything
                        asfdsajiu32488dsfjij3i4j238udsfu32423df();

                    }
                    
                    
                }
                //release the library as last step
                if (pdfLibrary != null)
                {
                    pdfLibrary.ReleaseLibrary();
                    pdfLibrary.LibraryVersion();
                    pdfLibrary = null;
                }
            }
            // Returned when the library is not unlocked or the open failed with a code other than
            // 404.
            return false;
        }
    }
}
