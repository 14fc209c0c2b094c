namespace SyleVia.BookData { public partial class drfreew { } }
