using System.Windows;

// The tests reach the internal static class of the program.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SyleVia.Tests")]

namespace SyleVia
{
    /// <summary>
    /// Starts the main window, then the settings load that loads the libraries.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // The window makes allControls and allLibs; both wait for the settings-loaded event.
            mainWindow window = new mainWindow();
            MainWindow = window;
            window.Show();

            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.safdsakokk3okoksofd32();
        }
    }
}
