using System;
using System.Collections.Generic;
using System.IO;
using SyleVia.BookData;
using Xunit;

namespace SyleVia.Tests
{
    public class DataTests
    {
        private static string DataFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3); }
        }

        private static void Remove(string libId)
        {
            try { File.Delete(Path.Combine(DataFolder, libId + ".xml")); } catch { }
            try { Directory.Delete(Path.Combine(DataFolder, libId), true); } catch { }
        }

        [Fact]
        public void LibrarySavedAndReadBack()
        {
            string libId = "LibTest" + Guid.NewGuid().ToString("N");
            try
            {
                drfreew lib = new drfreew("Lib", libId, null);
                lib.sdfsdfsd = true;
                string first = lib.kjfdgdaa43456fgh("Maths & <Physics>");
                string second = lib.kjfdgdaa43456fgh("Art");
                lib.y4543dsfs3432dfd = second;
                lib.j45643543fgfdfdg43(false);

                drfreew back = new drfreew("Lib", libId, null);
                back.kjfgh34fgdhhgf();

                Assert.Equal(new[] { "Maths & <Physics>", "Art" }, back.sdf3423dsfgefs.ConvertAll(n => n.Name).ToArray());
                Assert.Equal(first, back.sdf34e23fds[0].adfs234dfsdfd);
                Assert.Equal(second, back.y4543dsfs3432dfd);
                Assert.Equal(libId, back.sdf34e23fds[1].sdfsd32432ffd);
            }
            finally { Remove(libId); }
        }

        [Fact]
        public void TopCategorySavedAndReadBack()
        {
            string libId = "LibTest" + Guid.NewGuid().ToString("N");
            string topId = "TopcatTest" + Guid.NewGuid().ToString("N");
            try
            {
                fds43r45342dd top = new fds43r45342dd { adfs234dfsdfd = topId, sdafsad243523dfdfs = libId, sdfsd32432ffd = libId, hb4523dsdfds = true };
                string sub = top.dfghfgd54654gfhfgf("Chapter 1");
                top.fgdhfg545654867hhgfhfgf(false);

                fds43r45342dd back = new fds43r45342dd { adfs234dfsdfd = topId, sdafsad243523dfdfs = libId, sdfsd32432ffd = libId };
                back.fghfgh443rfgrnuy56tgh();

                Assert.Single(back.dfgdf43dfg433);
                Assert.Equal("Chapter 1", back.dfg434dgdf[0].Name);
                Assert.Equal(sub, back.adf4ygfgh54fg);
            }
            finally { Remove(libId); }
        }

        [Fact]
        public void RemovedLibraryIsNotSaved()
        {
            string libId = "LibTest" + Guid.NewGuid().ToString("N");
            try
            {
                drfreew lib = new drfreew("Lib", libId, null);
                lib.sdfsdfsd = true;
                lib.kjfdgdaa43456fgh("Maths");
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asnmnjhj388d78fs8384sdf3.Add(libId);
                lib.j45643543fgfdfdg43(false);

                Assert.False(File.Exists(Path.Combine(DataFolder, libId + ".xml")));
            }
            finally
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asnmnjhj388d78fs8384sdf3.Remove(libId);
                Remove(libId);
            }
        }

        [Fact]
        public void RemovingSelectedTopCategorySelectsPrevious()
        {
            drfreew lib = new drfreew("Lib", "LibTest" + Guid.NewGuid().ToString("N"), null);
            lib.sdfsdfsd = true;
            string a = lib.kjfdgdaa43456fgh("A");
            string b = lib.kjfdgdaa43456fgh("B");
            lib.y4543dsfs3432dfd = b;

            lib.dsfsdf32fhfdg(b);

            Assert.Equal(a, lib.y4543dsfs3432dfd);
            Assert.Single(lib.sdf34e23fds);
        }

        [Fact]
        public void NamesSortNaturally()
        {
            List<sdf3423dsfsd> names = new List<sdf3423dsfsd> { new sdf3423dsfsd("Book10", "1"), new sdf3423dsfsd("Book2", "2") };
            names.Sort();
            Assert.Equal("Book2", names[0].Name);
        }
    }
}
