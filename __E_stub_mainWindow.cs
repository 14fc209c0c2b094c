namespace SyleVia {
 public partial class mainWindow : System.Windows.Window {
  public fdserwezdsfe allControls; public BookData.adsdsae21q323 allLibs; public Controls.FileCommandStack MyFileCommandStack;
  public Controls.SnapshotViewControl mySnapShots; public Controls.SearchControl mySearchControl;
  public Interface.LeftTopTab.LeftTopTabControl MyLeftTopTabControl; public Controls.NoteViewControl MyNoteViewControl;
 }
}
