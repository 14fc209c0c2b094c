using System;
using System.Collections.Generic;
using SyleVia.BookData;
using Xunit;

namespace SyleVia.Tests
{
    // The load and save of libraries and categories reach the static class, whose type initialiser
    // needs PresentationCore (BookPage holds a StrokeCollection): under Mono only the rules below run.
    public class DataTests
    {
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

            // A digit outside 0-9, such as a superscript, is not read as the number.
            names.Add(new sdf3423dsfsd("Book\u00b2", "3"));
            names.Sort();
            Assert.Equal(new[] { "Book\u00b2", "Book2", "Book10" }, names.ConvertAll(n => n.Name));
        }
    }
}
